using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace DRADETEC.Net
{
	/// <summary>
	/// One text connection to a mail server, shared by the POP3, IMAP and SMTP clients: plain, SSL on
	/// connect or upgraded by STARTTLS. Lines travel as Latin-1 so that every byte is kept as it is.
	/// </summary>
	internal class Connection
	{
		internal static readonly Encoding Wire = Encoding.GetEncoding("iso-8859-1");

		TcpClient Client;
		Stream Stream;
		readonly string Server;
		readonly int Port;
		readonly object Owner;
		readonly StringBuilder Buffer = new StringBuilder();

		/// <summary>The last text read from the server.</summary>
		internal string LastResponse;

		internal event MessageSendHandler MessageSend;
		internal event MessageReceiveHandler MessageReceive;
		internal event CertificateValidationHandler CertificateValidation;

		internal Connection(object Owner, string Server, int Port)
		{
			this.Owner = Owner;
			this.Server = Server;
			this.Port = Port;
		}

		internal bool IsEncrypted
		{
			get { return Stream is SslStream; }
		}

		internal bool IsOpen
		{
			get { return Stream != null; }
		}

		/// <summary>Connects, with SSL at once when asked.</summary>
		internal void Open(bool Ssl, int Timeout)
		{
			try
			{
				Client = new TcpClient(Server, Port);
				Client.ReceiveTimeout = Timeout;
				Client.SendTimeout = Timeout;
				Stream = Client.GetStream();
				if (Ssl)
				{
					StartTls();
				}
			}
			catch (Exception)
			{
				Close();
				throw new NetworkException();
			}
		}

		/// <summary>Wraps the open stream in SSL/TLS (after STARTTLS, or at once).</summary>
		internal void StartTls()
		{
			SslStream Ssl = new SslStream(Stream, false, ValidateCertificate);
			Ssl.AuthenticateAsClient(Server);
			Stream = Ssl;
			Buffer.Length = 0;
		}

		bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate Certificate, System.Security.Cryptography.X509Certificates.X509Chain Chain, SslPolicyErrors Errors)
		{
			if (Errors == SslPolicyErrors.None)
			{
				return true;
			}
			CertificateValidationArgs e = new CertificateValidationArgs(Certificate, Errors);
			if (CertificateValidation != null)
			{
				CertificateValidation(Owner, e);
			}
			return !e.Cancel;
		}

		/// <summary>Sends one line; CRLF is added.</summary>
		internal void WriteLine(string Line)
		{
			WriteLine(Line, Line);
		}

		/// <summary>Sends one line, showing Shown in the log instead (a password stays out of it).</summary>
		internal void WriteLine(string Line, string Shown)
		{
			if (MessageSend != null)
			{
				MessageSend(Owner, new MessageArgs(Shown + "\r\n", MessageTypes.Send));
			}
			Write(Wire.GetBytes(Line + "\r\n"));
		}

		/// <summary>Sends raw bytes (a message body), without logging them.</summary>
		internal void Write(byte[] Data)
		{
			try
			{
				Stream.Write(Data, 0, Data.Length);
				Stream.Flush();
			}
			catch (Exception)
			{
				throw new NetworkException();
			}
		}

		/// <summary>
		/// Reads up to and including Terminator; returns the text before it. Logged when Log is true.
		/// </summary>
		internal string ReadUntil(string Terminator, bool Log)
		{
			int Start = 0;
			while (true)
			{
				int Index = Buffer.ToString().IndexOf(Terminator, Start, StringComparison.Ordinal);
				if (Index >= 0)
				{
					string Text = Buffer.ToString(0, Index);
					Buffer.Remove(0, Index + Terminator.Length);
					LastResponse = Text;
					if (Log && MessageReceive != null)
					{
						MessageReceive(Owner, new MessageArgs(Text + "\r\n", MessageTypes.Receive));
					}
					return Text;
				}
				Start = Math.Max(0, Buffer.Length - Terminator.Length);
				Fill();
			}
		}

		/// <summary>Reads exactly Count bytes (an IMAP literal {n}), without logging them.</summary>
		internal byte[] ReadBytes(int Count)
		{
			while (Buffer.Length < Count)
			{
				Fill();
			}
			byte[] Data = Wire.GetBytes(Buffer.ToString(0, Count));
			Buffer.Remove(0, Count);
			return Data;
		}

		/// <summary>Reads what the server has sent next into the buffer.</summary>
		void Fill()
		{
			byte[] Chunk = new byte[8192];
			int Read;
			try
			{
				Read = Stream.Read(Chunk, 0, Chunk.Length);
			}
			catch (Exception)
			{
				throw new NetworkException();
			}
			if (Read <= 0)
			{
				throw new NetworkException();
			}
			Buffer.Append(Wire.GetString(Chunk, 0, Read));
		}

		internal string ReadLine()
		{
			return ReadUntil("\r\n", true);
		}

		internal void Close()
		{
			if (Stream != null)
			{
				Stream.Close();
			}
			if (Client != null)
			{
				Client.Close();
			}
			Stream = null;
			Client = null;
			Buffer.Length = 0;
		}
	}
}
