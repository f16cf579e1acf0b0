/*
 * Tests ImapClient against the local IMAP server on 10143, or 10993 for SSL, using messages
 * dropped straight into the Maildir's new folder. Each test empties the Maildir first. Inbox picks
 * the mailbox whose name matches "inbox" in any case. The checks cover listing, reading, the
 * progress event, keeping the password out of the protocol log, reads leaving messages unseen,
 * deletion, a refused login, and encryption with its certificate callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DRADETEC.Net;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	/// <summary>ImapClient against the project's dovecot (stubs/mailservers.sh), as Form1 and Form6 call it.</summary>
	[Collection("mailserver")]
	public class ImapTests
	{
		/// <summary>
		/// Ends with the blank line, because HeaderStream is expected to equal it byte for byte.
		/// </summary>
		const string Head = "From: a@localhost\r\nTo: vallerex@localhost\r\nSubject: imap test\r\n\r\n";
		static readonly byte[] Message = Encoding.ASCII.GetBytes(Head + "line one\r\nline two\r\n");

		public ImapTests()
		{
			EmptyMaildir();
		}

		/// <summary>
		/// A random name lets several messages sit in the folder at once.
		/// </summary>
		static void Put() { File.WriteAllBytes(Maildir + "/new/" + Guid.NewGuid().ToString("N") + ".test", Message); }

		static ImapClient Client(string pass = "vallerex-pass", int port = 10143)
		{
			return new ImapClient(new BasicImapLogon("vallerex", pass), "localhost", port);
		}

		static IMailData[] Inbox(ImapClient c)
		{
			// Single throws unless exactly one mailbox matches.
			return c.GetMailBox().Single(b => b.Name.ToLower() == "inbox").MailDatas;
		}

		static byte[] Bytes(Stream s)
		{
			MemoryStream m = new MemoryStream();
			s.CopyTo(m);
			return m.ToArray();
		}

		[Fact]
		public void ListsReadsWithoutMarkingSeen()
		{
			Put();
			ImapClient c = Client();
			StringBuilder log = new StringBuilder();
			c.MessageSend += (s, e) => log.Append(e.Message);
			c.MessageReceive += (s, e) => log.Append(e.Message);
			Assert.True(c.Connect());
			// A plain login keeps the session alive and is unencrypted.
			Assert.True(c.KeepAlive);
			Assert.False(c.IsEncrypted);
			IMailData[] datas = Inbox(c);
			IMailData d = Assert.Single(datas);
			// The size is known from the listing before any read, while DataStream stays null
			// until ReadBody.
			Assert.Equal(Message.Length, d.Length);
			Assert.Null(d.DataStream);
			int progress = 0;
			d.BodyDataReceive += (s, e) => progress = e.ReadLength;
			Assert.True(d.ReadHeader());
			Assert.True(d.ReadBody());
			// The last progress event reports the whole message length.
			Assert.Equal(Message.Length, progress);
			Assert.Equal(Encoding.ASCII.GetBytes(Head), Bytes(d.HeaderStream));
			// Reading DataStream twice yields the same bytes, so each access reads from the start.
			Assert.Equal(Message, Bytes(d.DataStream));
			Assert.Equal(Message, Bytes(d.DataStream));
			// A second Close is tolerated, and KeepAlive is false afterwards.
			c.Close();
			c.Close();
			Assert.False(c.KeepAlive);
			Assert.Contains("LOGIN", log.ToString());
			Assert.Contains("* OK", log.ToString());
			// The LOGIN command is logged, but the password must not appear in the log.
			Assert.DoesNotContain("vallerex-pass", log.ToString());
			// BODY.PEEK leaves the message unseen (no S in the Maildir flags).
			Assert.DoesNotContain(Directory.GetFiles(Maildir + "/cur").Concat(Directory.GetFiles(Maildir + "/new")), f => Path.GetFileName(f).Contains(":2,") && Path.GetFileName(f).Split(',').Last().Contains("S"));
		}

		[Fact]
		public void WrongPasswordFails()
		{
			ImapClient c = Client("wrong");
			// A refused login returns false and leaves the session closed.
			Assert.False(c.Connect());
			Assert.False(c.KeepAlive);
			c.Close();
		}

		[Fact]
		public void DeleteRemovesFromBox()
		{
			Put();
			Put();
			ImapClient c = Client();
			Assert.True(c.Connect());
			// Each message is deleted and the session closed; a fresh session must find the inbox
			// empty.
			foreach (IMailData d in Inbox(c))
				d.Delete();
			c.Close();
			c = Client();
			Assert.True(c.Connect());
			Assert.Empty(Inbox(c));
			c.Close();
		}

		[Fact]
		public void StartTlsAndSslEncrypt()
		{
			Put();
			foreach (AuthenticationProtocols p in new[] { AuthenticationProtocols.StartTLS, AuthenticationProtocols.SSL })
			{
				// StartTLS upgrades on the plain port; SSL uses its own port, 10993.
				ImapClient c = Client(port: p == AuthenticationProtocols.SSL ? 10993 : 10143);
				c.AuthenticationProtocol = p;
				bool asked = false;
				c.CertificateValidation += (s, e) => asked = true;
				Assert.True(c.Connect());
				// The validation event is raised during Connect for the server's certificate.
				Assert.True(asked);
				Assert.True(c.IsEncrypted);
				IMailData d = Assert.Single(Inbox(c));
				Assert.True(d.ReadBody());
				Assert.Equal(Message, Bytes(d.DataStream));
				c.Close();
				// A handler that cancels on the self-signed certificate stops the connection.
				c.CertificateValidation += (s, e) => e.Cancel = true;
				// The first handler stays attached and the cancelling one is added, so Connect
				// must fail.
				Assert.False(c.Connect());
			}
		}
	}
}
