/*
 * Tests MailReader on messages built in memory as Latin1 strings, so any byte can be embedded as
 * one character. The checks cover nested multipart parsing, encoded and raw header text in several
 * charsets, body transfer encodings, attachment names and sizes, dates with zones, and header-only
 * input.
 */
using System;
using System.IO;
using System.Text;
using DRADETEC.Reader;
using DRADETEC.Reader.Header;
using Xunit;

namespace Vallerex.Tests
{
	public class ReaderTests
	{
		/// <summary>
		/// Latin1 maps characters 0 to 255 onto the same byte values, so strings carry raw bytes
		/// unchanged.
		/// </summary>
		static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
		static readonly Encoding Jis = Encoding.GetEncoding("iso-2022-jp");

		// Raw bytes of a text in a charset, one char a byte.
		static string Raw(Encoding e, string s) => Latin1.GetString(e.GetBytes(s));
		/// <summary>
		/// Builds an encoded word in base64 with the encoding's web name as the charset.
		/// </summary>
		static string B(Encoding e, string s) => "=?" + e.WebName + "?B?" + Convert.ToBase64String(e.GetBytes(s)) + "?=";
		static MailReader Read(string message) => new MailReader(new MemoryStream(Latin1.GetBytes(message)), false);

		[Fact]
		public void ReadsMultipartMailWithJapaneseSubjectTextsAndAttachment()
		{
			// Each byte is i*7 truncated to 8 bits; for example, i = 40 gives 280, stored as 24.
			byte[] file = new byte[300];
			for (int i = 0; i < file.Length; i++) file[i] = (byte)(i * 7);
			// A mixed message holding an alternative part (plain JIS text plus quoted-printable
			// HTML) and a base64 file with an encoded name. The Subject is folded across two
			// encoded words.
			string message =
				"From: Taro <taro@localhost>\r\n" +
				"Subject: " + B(Jis, "会議の") + "\r\n\t" + B(Jis, "お知らせ") + "\r\n" +
				"Date: Mon, 14 Dec 2026 20:30:00 +0900\r\n" +
				"MIME-Version: 1.0\r\n" +
				"Content-Type: multipart/mixed;\r\n boundary=\"----=_NextPart_A\"\r\n\r\n" +
				"preamble\r\n------=_NextPart_A\r\n" +
				"Content-Type: multipart/alternative; boundary=\"----=_NextPart_B\"\r\n\r\n" +
				"------=_NextPart_B\r\n" +
				"Content-Type: text/plain; charset=ISO-2022-JP\r\nContent-Transfer-Encoding: 7bit\r\n\r\n" +
				Raw(Jis, "本文です。\r\n二行目") + "\r\n" +
				"------=_NextPart_B\r\n" +
				"Content-Type: text/html; charset=UTF-8\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\n" +
				"<p>=E6=9C=AC=E6=96=87</p>\r\n" +
				"------=_NextPart_B--\r\n\r\n" +
				"------=_NextPart_A\r\n" +
				"Content-Type: application/octet-stream; name=\"" + B(Jis, "資料.bin") + "\"\r\n" +
				"Content-Transfer-Encoding: base64\r\n\r\n" +
				Convert.ToBase64String(file, Base64FormattingOptions.InsertLineBreaks) + "\r\n" +
				"------=_NextPart_A--\r\n";
			MemoryStream stream = new MemoryStream(Latin1.GetBytes(message));
			new MailReader(stream, false);
			// The first reader has already read the stream to its end.
			MailReader reader = new MailReader(stream, false);	// a stream read before is read again from byte 0

			Assert.Equal("会議のお知らせ", reader.HeaderCollection["Subject"]);
			Assert.Equal("Taro <taro@localhost>", reader.HeaderCollection["From"]);
			// 20:30 at +0900 is 11:30 UTC.
			Assert.Equal(new System.DateTime(2026, 12, 14, 11, 30, 0), new DRADETEC.Reader.Header.DateTime(reader).Value.ToUniversalTime());
			// A missing header reads as null.
			Assert.Null(reader.HeaderCollection["Cc"]);
			Assert.Equal(ContentType.MIMETypes.MultiPart, reader.ContentType.Types);
			// Both spellings are expected to be the same enum value.
			Assert.Equal(ContentType.MIMETypes.Multipart, reader.ContentType.Types);
			// Only the two text parts of the nested alternative are counted; the attachment is not
			// one of them.
			Assert.Equal(2, reader.PartCollection.Count);
			Assert.StartsWith("text/plain", reader.PartCollection[0].HeaderCollection["Content-Type"]);
			Assert.Equal("本文です。\r\n二行目", reader.PartCollection[0].MainText);
			Assert.StartsWith("text/html", reader.PartCollection[1].HeaderCollection["Content-Type"]);
			// The quoted-printable UTF-8 bytes decode to the HTML's text.
			Assert.Equal("<p>本文</p>", reader.PartCollection[1].MainText);
			// MainText is the first text part's text.
			Assert.Equal(reader.PartCollection[0].MainText, reader.MainText);
			Assert.Equal(1, reader.FileCount);
			Assert.Equal("資料.bin", reader.FileCollection[0].FileName);
			// FileSize is the decoded length, 300, not the base64 length.
			Assert.Equal(300, reader.FileCollection[0].FileSize);

			string dir = Path.Combine(Path.GetTempPath(), "reader-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				// Each file is saved into dir under its decoded name.
				foreach (DRADETEC.Reader.File f in reader.FileCollection) f.FileSave(dir);
				Assert.Equal(file, System.IO.File.ReadAllBytes(Path.Combine(dir, "資料.bin")));
				// the file path form of the constructor
				System.IO.File.WriteAllBytes(Path.Combine(dir, "m.eml"), Latin1.GetBytes(message));
				Assert.Equal("会議のお知らせ", new MailReader(Path.Combine(dir, "m.eml"), false).HeaderCollection["Subject"]);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// The cases cover the Q encoding, words split mid-character, mixed plain and encoded text
		/// with underscores as spaces, and raw UTF-8, Shift_JIS and JIS bytes found without a
		/// label.
		/// </summary>
		[Theory]
		[InlineData("=?Shift_JIS?Q?=83e=83X=83g?=", "テスト")]				// Q, Shift_JIS
		[InlineData("=?UTF-8?B?5pel5g==?=\r\n =?UTF-8?B?nKw=?=", "日本")]	// a character split over two words
		[InlineData("Re: =?utf-8?q?a_b?= (c) =?ISO-2022-JP?B?GyRCO3FOQRsoQg==?=", "Re: a b (c) 資料")]
		[InlineData("\u00e6\u0097\u00a5 raw UTF-8", "日 raw UTF-8")]
		[InlineData("\u0083e\u0083X\u0083g", "テスト")]					// raw Shift_JIS
		[InlineData("\u001b$BF|K\\\u001b(B", "日本")]					// raw JIS
		public void DecodesHeaderText(string subject, string expected)
		{
			MailReader reader = Read("Subject: " + subject + "\r\nTo: a@localhost\r\n\r\nx");
			Assert.Equal(expected, reader.HeaderCollection["subject"]);
			// Header lookups ignore case.
			Assert.Equal("a@localhost", reader.HeaderCollection["TO"]);
		}

		/// <summary>
		/// The cases cover a quoted-printable soft break "=\r\n" that joins lines and "=3D" for
		/// '=', base64 over two lines with a quoted charset, 8bit, and no transfer encoding.
		/// </summary>
		[Theory]
		[InlineData("quoted-printable", "; charset=UTF-8", "=E6=97=A5=E6=9C=AC=\r\n=E8=AA=9E a=3Db", "日本語 a=b")]
		[InlineData("base64", "; charset=\"Shift_JIS\"", "g2WD\r\nWINn", "テスト")]
		[InlineData("8bit", "; charset=utf-8", "\u00e6\u0097\u00a5\r\n", "日\r\n")]
		[InlineData(null, "", "\u001b$BF|K\\\u001b(B", "日本")]			// no charset: ISO-2022-JP
		public void DecodesSinglePartText(string encoding, string charset, string body, string expected)
		{
			MailReader reader = Read("Content-Type: text/plain" + charset + "\r\n" +
				(encoding == null ? "" : "Content-Transfer-Encoding: " + encoding + "\r\n") + "\r\n" + body);
			Assert.Equal(expected, reader.MainText);
			// A single-part message has no parts in PartCollection and no files.
			Assert.Empty(reader.PartCollection);
			Assert.Equal(0, reader.FileCount);
		}

		/// <summary>
		/// The filename from Content-Disposition wins over the type's name, the name is the
		/// fallback, and filename* is percent-decoded UTF-8.
		/// </summary>
		[Theory]
		[InlineData("application/pdf; name=a.pdf", "attachment; filename=\"b.pdf\"", "b.pdf")]
		[InlineData("application/pdf; name=a.pdf", null, "a.pdf")]
		[InlineData("text/plain", "attachment; filename*=UTF-8''%E8%B3%87%E6%96%99.txt", "資料.txt")]
		public void NamesAttachedFiles(string type, string disposition, string expected)
		{
			// The first part has no headers and becomes the body text; the second part is the
			// file.
			MailReader reader = Read("Content-Type: multipart/mixed; boundary=b\r\n\r\n--b\r\n\r\nbody\r\n--b\r\n" +
				"Content-Type: " + type + "\r\n" + (disposition == null ? "" : "Content-Disposition: " + disposition + "\r\n") +
				"\r\nabc\r\n--b--\r\n");
			Assert.Equal(expected, reader.FileCollection[0].FileName);
			// "abc" counts as 3 bytes; the line break before the boundary is not counted.
			Assert.Equal(3, reader.FileCollection[0].FileSize);
			Assert.Equal("body", reader.MainText);
			Assert.Single(reader.PartCollection);	// an attached file is no text part
		}

		/// <summary>
		/// The cases cover a two-digit year with EST (06:30 is 11:30 UTC), GMT, a zone comment with
		/// a second Date header, and no Date at all.
		/// </summary>
		[Theory]
		[InlineData("Date: 14 Dec 26 06:30 EST\r\n", "2026-12-14 11:30")]
		[InlineData("Date: Mon, 14 Dec 2026 11:30:05 GMT\r\n", "2026-12-14 11:30")]
		[InlineData("Date: Mon, 14 Dec 2026 11:30:05 +0000 (UTC)\r\nDate: x\r\n", "2026-12-14 11:30")]	// merged
		[InlineData("", "0001-01-01 00:00")]											// missing: MinValue
		public void ReadsHeaderOnlyMessage(string date, string expected)
		{
			// The headers alone, as a client's HeaderStream holds them: no blank line, no body.
			MailReader reader = Read("From: a@localhost\r\n" + date);
			// When no Date exists the value is MinValue, which the assert compares without
			// converting to UTC.
			System.DateTime value = new DRADETEC.Reader.Header.DateTime(reader).Value;
			Assert.Equal(expected, (date == "" ? value : value.ToUniversalTime()).ToString("yyyy-MM-dd HH:mm"));
			Assert.Null(reader.HeaderCollection["Subject"]);
			// Header-only input defaults to the text type with an empty MainText.
			Assert.Equal(ContentType.MIMETypes.Text, reader.ContentType.Types);
			Assert.Equal("", reader.MainText);
		}
	}
}
