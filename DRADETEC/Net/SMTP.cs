using System;
using System.IO;
using DRADETEC.Smtp.Command;
using DRADETEC.Writer;

namespace DRADETEC.Net
{
	/// <summary>
	/// SMTP client: sends one <see cref="MailWriter"/> message per <see cref="Send"/> (plain, SSL or
	/// STARTTLS; AUTH PLAIN or LOGIN when a user id is set). Failures are reported, not thrown.
	/// </summary>
	public class SMTP : MailClient
	{
		const int Timeout = 30000;

		/// <summary>The account to authenticate with; no AUTH while it is null or empty.</summary>
		public string UserId { get; set; }
		public string Password { get; set; }

		/// <summary>Why the last Send failed: the server's reply, or the message of what went wrong.</summary>
		public string ErrorMessage { get; private set; }

		public SMTP(string Server, int Port) : base(Server, Port)
		{
		}

		/// <summary>
		/// Connects, sends the message to every To, Cc and Bcc address and quits; false (with
		/// ErrorMessage) on any failure.
		/// </summary>
		public bool Send(MailWriter Mail)
		{
			ErrorMessage = null;
			try
			{
				MemoryStream Data = new MemoryStream();
				Mail.Write(Data);
				Connection.Open(AuthenticationProtocol == AuthenticationProtocols.SSL, Timeout);
				string Ehlo;
				if (Reply(null) == null || (Ehlo = Reply("EHLO localhost")) == null)
				{
					return false;
				}
				if (AuthenticationProtocol == AuthenticationProtocols.StartTLS)
				{
					if (Reply("STARTTLS") == null)
					{
						return false;
					}
					Connection.StartTls();
					if ((Ehlo = Reply("EHLO localhost")) == null)
					{
						return false;
					}
				}
				if (!string.IsNullOrEmpty(UserId) && !Authenticate(Ehlo.Contains("PLAIN")))
				{
					return false;
				}
				if (Reply("MAIL FROM:<" + Mail.Sender + ">") == null)
				{
					return false;
				}
				foreach (string Recipient in Mail.Recipients)
				{
					if (Reply("RCPT TO:<" + Recipient + ">") == null)
					{
						return false;
					}
				}
				if (Reply("DATA") == null)
				{
					return false;
				}
				// Dot-stuffing: a line that starts with a dot gets one more.
				string Text = "\r\n" + Connection.Wire.GetString(Data.ToArray());
				Text = Text.Replace("\r\n.", "\r\n..").Substring(2);
				Connection.Write(Connection.Wire.GetBytes(Text.EndsWith("\r\n") ? Text : Text + "\r\n"));
				if (Reply(".") == null)
				{
					return false;
				}
				try
				{
					Reply("QUIT");
				}
				catch (Exception)
				{
				}
				return true;
			}
			catch (NetworkException)
			{
				ErrorMessage = "サーバーとの通信に失敗しました。";
				return false;
			}
			catch (Exception e)
			{
				// An address that does not parse (StringIsNotMailAddressException), a file that cannot be read, a refused certificate.
				ErrorMessage = e.Message;
				return false;
			}
			finally
			{
				Connection.Close();
			}
		}

		/// <summary>AUTH PLAIN when the server offers it, otherwise AUTH LOGIN.</summary>
		bool Authenticate(bool Plain)
		{
			if (Plain)
			{
				return Reply("AUTH PLAIN " + Base64("\0" + UserId + "\0" + Password), "AUTH PLAIN ********") != null;
			}
			return Reply("AUTH LOGIN") != null && Reply(Base64(UserId)) != null && Reply(Base64(Password), "********") != null;
		}

		static string Base64(string Text)
		{
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Text));
		}

		/// <summary>
		/// Sends a line (none when null; logged as Shown when given) and reads the reply; the reply
		/// on 2xx/3xx, otherwise null with ErrorMessage set.
		/// </summary>
		string Reply(string Line, string Shown = null)
		{
			if (Line != null)
			{
				Connection.WriteLine(Line, Shown ?? Line);
			}
			SmtpResponseCommand Command = new SmtpResponseCommand();
			if (Command.Execute(Connection) && (Command.Response.StartsWith("2") || Command.Response.StartsWith("3")))
			{
				return Command.Response;
			}
			ErrorMessage = Command.Error != null ? Command.Error.Message : Command.Response;
			return null;
		}
	}
}
