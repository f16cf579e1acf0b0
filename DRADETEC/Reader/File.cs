using System;

namespace DRADETEC.Reader
{
	/// <summary>
	/// An attached file of a message.
	/// </summary>
	public class File
	{
		private string fileName;
		private byte[] data;

		internal File(string FileName, byte[] Data)
		{
			fileName = FileName;
			data = Data;
		}

		/// <summary>
		/// Name of the file, decoded.
		/// </summary>
		public string FileName{
			get{ return fileName; }
		}

		/// <summary>
		/// Size of the decoded file in bytes.
		/// </summary>
		public int FileSize{
			get{ return data.Length; }
		}

		/// <summary>
		/// Writes the decoded file into the folder under its name.
		/// </summary>
		public void FileSave(string Folder)
		{
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(Folder, fileName), data);
		}
	}
}
