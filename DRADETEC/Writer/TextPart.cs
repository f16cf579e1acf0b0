/*
 * Turns a string into a text/plain part whose bytes are encoded once, in the constructor, and
 * handed out as a fresh read-only stream on each GetBodyStream call.
 */
using System;
using System.IO;
using System.Text;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>
	/// A text/plain part; its Headers hold Content-Type and Content-Transfer-Encoding.
	/// </summary>
	public class TextPart : IPart
	{
		readonly byte[] Body;
		readonly HeaderCollection headers = new HeaderCollection();

		public TextPart(string Text, Charsets Charset, ContentTransferEncodings TransferEncoding)
		{
			Encoding Encoding = Charset == Charsets.US_ASCII ? Encoding.GetEncoding("Shift_JIS") : MailConstants.CharsetEncoding;
			// Line endings become CRLF. "a\nb\r\nc" first turns into "a\nb\nc", then into
			// "a\r\nb\r\nc"; without the first Replace, an existing CRLF would become "\r\r\n".
			Body = Encoding.GetBytes(Text.Replace("\r\n", "\n").Replace("\n", "\r\n"));
			headers.Add("Content-Type", "text/plain; charset=" + (Charset == Charsets.US_ASCII ? "us-ascii" : MailConstants.Charset));
			headers.Add("Content-Transfer-Encoding", TransferEncoding == ContentTransferEncodings.Base64 ? "base64" : "7bit");
			if (TransferEncoding == ContentTransferEncodings.Base64)
			{
				// InsertLineBreaks breaks the Base64 text into lines of 76 characters joined by
				// CRLF.
				Body = Encoding.ASCII.GetBytes(Convert.ToBase64String(Body, Base64FormattingOptions.InsertLineBreaks));
			}
		}

		public HeaderCollection Headers
		{
			get { return headers; }
		}

		public Stream GetBodyStream()
		{
			// Each call gives a new stream at position 0 over the same array, so the body can be
			// written more than once.
			return new MemoryStream(Body, false);
		}
	}
}
