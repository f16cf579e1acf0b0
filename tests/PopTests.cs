/*
 * Tests PopClient against the local POP server on 10110, or 10995 for SSL, with messages written
 * directly into the Maildir. Each test empties the Maildir first. The checks cover the listing,
 * reading body and header, keeping the password out of the log, deletion that takes effect on
 * close, a refused login, and SSL and STLS with their certificate callback.
 */
using System;
using System.IO;
using System.Text;
using DRADETEC.Net;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	/// <summary>PopClient against the project's dovecot (stubs/mailservers.sh).</summary>
	[Collection("mailserver")]
	public class PopTests
	{
		/// <summary>
		/// Includes a line starting with '.', which POP sends dot-stuffed. The read text must still
		/// equal this string.
		/// </summary>
		const string Message = "From: a@localhost\r\nTo: vallerex@localhost\r\nSubject: pop\r\n\r\nline1\r\n.dotted\r\nend\r\n";

		public PopTests()
		{
			EmptyMaildir();
		}

		static void Put()
		{
			// The tick count gives each message a distinct file name.
			File.WriteAllText(Maildir + "/new/" + DateTime.Now.Ticks + ".pop.localhost", Message);
		}

		static PopClient Client(string password = "vallerex-pass", int port = 10110)
		{
			return new PopClient(new BasicPopLogon("vallerex", password), "localhost", port);
		}

		static string Text(Stream s)
		{
			return new StreamReader(s, Encoding.ASCII).ReadToEnd();
		}

		[Fact]
		public void ReceivesListsAndReadsAMessage()
		{
			Put();
			PopClient client = Client();
			StringBuilder log = new StringBuilder();
			client.MessageSend += (s, e) => log.Append(e.Message);
			client.MessageReceive += (s, e) => log.Append(e.Message);
			Assert.True(client.Connect());
			Assert.True(client.KeepAlive);
			Assert.False(client.IsEncrypted);
			MailData data = Assert.Single(client.MailDatas);
			// The message is ASCII, so its byte length equals the string length.
			Assert.Equal(Message.Length, data.Length);
			Assert.Null(data.DataStream);
			int received = 0;
			data.BodyDataReceive += (s, e) => received = e.ReadLength;
			// The body is read before the header, and the streams stay readable after Close.
			Assert.True(data.ReadBody());
			Assert.True(data.ReadHeader());
			client.KeepAlive = false;
			client.Close();
			Assert.Equal(Message.Length, received);
			Assert.Equal(Message, Text(data.DataStream));
			Assert.Equal(Message, Text(data.DataStream));
			// The header is expected up to and including the blank line.
			Assert.Equal(Message.Substring(0, Message.IndexOf("\r\n\r\n") + 4), Text(data.HeaderStream));
			// The USER command is logged, but the password must not be.
			Assert.Contains("USER vallerex", log.ToString());
			Assert.Contains("+OK", log.ToString());
			Assert.DoesNotContain("vallerex-pass", log.ToString());
		}

		[Fact]
		public void DeleteTakesEffectAfterClose()
		{
			Put();
			Put();
			PopClient client = Client();
			Assert.True(client.Connect());
			Assert.Equal(2, client.MailDatas.Length);
			// The deletion applies only once the session closes. A second session then lists just
			// the other message, with the same UID as before.
			Assert.True(client.MailDatas[0].Delete());
			client.Close();
			client.Close();
			PopClient again = Client();
			Assert.True(again.Connect());
			Assert.Equal(client.MailDatas[1].UID, Assert.Single(again.MailDatas).UID);
			again.Close();
		}

		[Fact]
		public void WrongPasswordFailsToConnect()
		{
			PopClient client = Client("wrong");
			Assert.False(client.Connect());
			client.Close();
		}

		/// <summary>
		/// SSL connects to 10995; TLS upgrades on the plain port 10110.
		/// </summary>
		[Theory]
		[InlineData(AuthenticationProtocols.SSL, 10995)]
		[InlineData(AuthenticationProtocols.TLS, 10110)]
		public void SslAndStartTlsAreEncrypted(AuthenticationProtocols protocol, int port)
		{
			Put();
			PopClient client = Client(port: port);
			client.AuthenticationProtocol = protocol;
			int validations = 0;
			client.CertificateValidation += (s, e) => validations++;
			Assert.True(client.Connect());
			Assert.True(client.IsEncrypted);
			// Exactly one certificate check per connection.
			Assert.Equal(1, validations);
			Assert.Single(client.MailDatas);
			client.Close();

			PopClient cancelled = Client(port: port);
			cancelled.AuthenticationProtocol = protocol;
			// A handler that cancels makes Connect fail.
			cancelled.CertificateValidation += (s, e) => e.Cancel = true;
			Assert.False(cancelled.Connect());
			cancelled.Close();
		}
	}
}
