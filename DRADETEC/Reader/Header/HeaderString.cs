using System;

namespace DRADETEC.Reader.Header
{
	/// <summary>
	/// One header field: its lower-case name and its decoded value.
	/// </summary>
	public class HeaderString
	{
		private string headerCode;
		private string data;

		internal HeaderString(string HeaderCode, string Data)
		{
			headerCode = HeaderCode;
			data = Data;
		}

		/// <summary>
		/// Name of the header, lower-case.
		/// </summary>
		public string HeaderCode{
			get{ return headerCode; }
		}

		/// <summary>
		/// Value of the header, unfolded and decoded.
		/// </summary>
		public string Data{
			get{ return data; }
		}

		/// <summary>
		/// Merges a header of the same name: its value is appended after ", ".
		/// </summary>
		internal void Merge(HeaderString Value)
		{
			data += ", " + Value.Data;
		}
	}
}
