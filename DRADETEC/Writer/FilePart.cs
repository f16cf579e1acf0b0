/*
 * Describes an attached file as a MIME part; MailWriter wraps these in a "mixed" multipart, and
 * the file is read only when the body stream is asked for.
 */
using System;
using System.IO;
using System.Text;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>
	/// An attached file, base64; its name is written as an RFC 2047 encoded word when not ASCII.
	/// </summary>
	internal class FilePart : IPart
	{
		readonly string FilePath;

		internal FilePart(string FilePath)
		{
			this.FilePath = FilePath;
		}

		public HeaderCollection Headers
		{
			get
			{
				// A length of int.MaxValue makes EncodeWords emit a non-ASCII name as one encoded
				// word, so the name is never folded across lines.
				string Name = MailWriter.EncodeWords(Path.GetFileName(FilePath), int.MaxValue);
				HeaderCollection Headers = new HeaderCollection();
				Headers.Add("Content-Type", "application/octet-stream; name=\"" + Name + "\"");
				Headers.Add("Content-Transfer-Encoding", "base64");
				Headers.Add("Content-Disposition", "attachment; filename=\"" + Name + "\"");
				return Headers;
			}
		}

		public Stream GetBodyStream()
		{
			// InsertLineBreaks splits the base64 into 76-character CRLF lines; each call reads the
			// file again.
			return new MemoryStream(Encoding.ASCII.GetBytes(Convert.ToBase64String(File.ReadAllBytes(FilePath), Base64FormattingOptions.InsertLineBreaks)));
		}
	}
}
