using System;
using System.Collections;

namespace DRADETEC.Reader.Header
{
	/// <summary>
	/// Collection class in which the header fields are managed. 
	/// </summary>
	public class HeaderCollection : CollectionBase
	{
		internal HeaderCollection()
		{
		}

		/// <summary>
		/// Headers with the same code are merged into the first match rather than stored twice. The
		/// match is exact and case-sensitive.
		/// </summary>
		internal void AddOrMerge(HeaderString Value)
		{
			foreach(HeaderString HeaderStr in List){
				if(HeaderStr.HeaderCode.Equals(Value.HeaderCode)){
					HeaderStr.Merge(Value);
					return;
				}
			}
			List.Add(Value);
		}

		/// <summary>
		/// Headers extracted from the message are stored. 
		/// </summary>
		/// <param name="HeaderCode">Name of the header</param>
		/// <returns>Returns the header</returns>
		public HeaderString HeaderItem(string HeaderCode){
			// Lookups lower-case the name first, so only headers stored under a lower-case code
			// can ever match. Returns null when no header matches.
			HeaderCode = HeaderCode.ToLower();
			foreach(HeaderString Header in List){
				if(Header.HeaderCode.Equals(HeaderCode)){
					return Header;
				}
			}
			return null;
		}

		/// <summary>
		/// Headers extracted from the message are stored. 
		/// Get-only property.
		/// </summary>
		public string this[string HeaderCode]{
			get{
				// Same rule as HeaderItem: the name is lower-cased, matching is exact, and the
				// result is null when nothing matches.
				HeaderCode = HeaderCode.ToLower();
				foreach(HeaderString Header in List){
					if(Header.HeaderCode.Equals(HeaderCode)){
						return Header.Data;
					}
				}
				return null;
			}
		}

		private static string Tab = MailConstants.Tab;
	}
}
