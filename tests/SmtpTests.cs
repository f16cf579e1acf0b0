/*
 * Sends mail through the SMTP client to local servers on ports 10025 and 10465, then reads the
 * resulting files back from the shared Maildir to check them. Each test makes a fresh GUID token
 * and puts it in the mail, so Delivered finds only that test's files. Client collects the whole
 * protocol conversation in one StringBuilder, so the tests can assert on the commands and replies.
 * The shared "mailserver" collection keeps xUnit from running these tests in parallel with others
 * in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DRADETEC.Net;
using DRADETEC.Writer;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	/// <summary>DRADETEC.Net.SMTP and DRADETEC.Writer.MailWriter against the project's aiosmtpd (stubs/mailservers.sh).</summary>
	[Collection("mailserver")]
	public class SmtpTests
	{
		/// <summary>
		/// Latin-1 maps each byte to one char, so a delivered file read as text turns back into the
		/// same bytes for the reader.
		/// </summary>
		static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

		static SMTP Client(AuthenticationProtocols Protocol, int Port, string Password, StringBuilder Log)
		{
			SMTP Smtp = new SMTP("localhost", Port) { AuthenticationProtocol = Protocol, UserId = Password == null ? null : "vallerex", Password = Password };
			Smtp.MessageSend += (s, e) => Log.Append(e.Message);
			Smtp.MessageReceive += (s, e) => Log.Append(e.Message);
			// Logs a marker when the certificate callback fires, so tests can see where TLS starts
			// in the conversation.
			Smtp.CertificateValidation += (s, e) => Log.Append("(certificate checked)");
			return Smtp;
		}

		/// <summary>The delivered files (one per RCPT, each starting with Delivered-To) holding Token, taken out of the Maildir.</summary>
		static string[] Delivered(string Token)
		{
			// Searches new, cur and any other subfolder, since delivered files may land in either.
			string[] Paths = Directory.GetFiles(Maildir, "*", SearchOption.AllDirectories).Where(f => File.ReadAllText(f, Latin1).Contains(Token)).ToArray();
			string[] Mails = Paths.Select(f => File.ReadAllText(f, Latin1)).ToArray();
			// Deleting consumes the files, so a second call for the same token returns none and no
			// later test sees them.
			Array.ForEach(Paths, File.Delete);
			return Mails;
		}

		[Fact]
		public void SendsJapaneseMailWithCcBccAndFileOverStartTls()
		{
			string Token = Guid.NewGuid().ToString("N");
			string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Token, "in")).Parent.FullName;
			string Attachment = Path.Combine(Folder, "見積書" + Token + ".dat");
			// The bytes hold a NUL, a CRLF followed by a dot, and 0xFF, so the round trip covers
			// dot-stuffing and raw binary.
			File.WriteAllBytes(Attachment, new byte[] { 0, 46, 13, 10, 46, 255 });
			StringBuilder Log = new StringBuilder();
			SMTP Smtp = Client(AuthenticationProtocols.StartTLS, 10025, "vallerex-pass", Log);
			// The To value ends in ";\r\n", and the mail goes to three RCPTs (To, Cc, Bcc), hence
			// three delivered files.
			MailWriter Mail = new MailWriter { From = "山田太郎<vallerex@localhost>", To = "vallerex@localhost;\r\n", Cc = "花子<cc@localhost>;", Bcc = "bcc@localhost",
				Subject = "お見積りの件について（長めの件名を折り返します）", Text = "本文です。\r\n.ドットで始まる行\r\n" + Token };
			Mail.Files.Add(Attachment);

			Assert.True(Smtp.Send(Mail), Smtp.ErrorMessage);

			Assert.Contains("STARTTLS\r\n220", Log.ToString());
			Assert.Contains("(certificate checked)", Log.ToString());
			Assert.Contains("AUTH PLAIN ********", Log.ToString());
			Assert.DoesNotContain("vallerex-pass", Log.ToString());
			string[] Files = Delivered(Token);
			Assert.Equal(3, Files.Length);
			// Picks the copy delivered to the To recipient for parsing.
			DRADETEC.Reader.MailReader Reader = new DRADETEC.Reader.MailReader(new MemoryStream(Latin1.GetBytes(Files.Single(m => m.StartsWith("Delivered-To: vallerex@localhost")))), false);
			Assert.Equal(Mail.Subject, Reader.HeaderCollection["subject"]);
			// The reader puts a space between the display name and the angle bracket.
			Assert.Equal("山田太郎 <vallerex@localhost>", Reader.HeaderCollection["from"]);
			Assert.Equal("花子 <cc@localhost>", Reader.HeaderCollection["cc"]);
			Assert.Equal(Mail.Text, Reader.MainText);
			DRADETEC.Reader.File Received = Reader.FileCollection.Single();
			Assert.Equal(Path.GetFileName(Attachment), Received.FileName);
			Received.FileSave(Path.Combine(Folder, "in"));
			Assert.Equal(File.ReadAllBytes(Attachment), File.ReadAllBytes(Path.Combine(Folder, "in", Received.FileName)));
			Directory.Delete(Folder, true);
		}

		[Fact]
		public void FailuresAreReportedNotThrown()
		{
			string Token = Guid.NewGuid().ToString("N");
			StringBuilder Log = new StringBuilder();
			MailWriter Mail = new MailWriter { From = "<vallerex@localhost>", To = "vallerex@localhost", Subject = Token, Text = Token };

			// The wrong password must be refused with 535 before any MAIL FROM is sent.
			SMTP Refused = Client(AuthenticationProtocols.None, 10025, "wrong-pass", Log);
			Assert.False(Refused.Send(Mail));
			Assert.StartsWith("535", Refused.ErrorMessage);
			// Log is shared with the next client, so this check must come before that client's
			// send.
			Assert.DoesNotContain("MAIL FROM", Log.ToString());
			Assert.Empty(Delivered(Token));

			// A recipient with no address fails the send, and ErrorMessage is just the piece that
			// could not be parsed.
			Mail.To = "vallerex@localhost; 花子";
			SMTP Unparsed = Client(AuthenticationProtocols.None, 10025, "vallerex-pass", Log);
			Assert.False(Unparsed.Send(Mail));
			Assert.Equal("花子", Unparsed.ErrorMessage);
			Assert.Empty(Delivered(Token));
		}

		[Fact]
		public void BccIsDeliveredOverSslButNotWritten()
		{
			string Token = Guid.NewGuid().ToString("N");
			StringBuilder Log = new StringBuilder();
			// Port 10465 uses TLS from connect, so the certificate marker comes before the 220
			// greeting.
			SMTP Smtp = Client(AuthenticationProtocols.SSL, 10465, null, Log);
			MailWriter Mail = new MailWriter { From = "vallerex@localhost", To = "vallerex@localhost", Bcc = "秘密<secret@localhost>, other@localhost", Subject = Token, Text = "x" };

			Assert.True(Smtp.Send(Mail), Smtp.ErrorMessage);

			Assert.StartsWith("(certificate checked)220", Log.ToString());
			Assert.Contains("RCPT TO:<secret@localhost>", Log.ToString());
			string[] Files = Delivered(Token);
			Assert.Equal(3, Files.Length);
			string Secret = Files.Single(m => m.StartsWith("Delivered-To: secret@localhost\r\n"));
			// Takes the header block up to the first blank line and drops the server's
			// Delivered-To line, which names the Bcc recipient.
			string Headers = Secret.Substring(0, Secret.IndexOf("\r\n\r\n")).Substring("Delivered-To: secret@localhost\r\n".Length);
			Assert.DoesNotContain("secret@", Headers);
			Assert.DoesNotContain("other@", Headers);
			Assert.DoesNotContain("bcc:", Headers.ToLower());
		}
	}
}
