namespace DRADETEC.Net
{
	/// <summary>
	/// What the POP3, IMAP and SMTP clients share: the connection to the server, how it is encrypted
	/// and the events that carry the protocol lines and the certificate check.
	/// </summary>
	public abstract class MailClient
	{
		internal readonly Connection Connection;

		public AuthenticationProtocols AuthenticationProtocol { get; set; }

		public event MessageSendHandler MessageSend
		{
			add { Connection.MessageSend += value; }
			remove { Connection.MessageSend -= value; }
		}

		public event MessageReceiveHandler MessageReceive
		{
			add { Connection.MessageReceive += value; }
			remove { Connection.MessageReceive -= value; }
		}

		public event CertificateValidationHandler CertificateValidation
		{
			add { Connection.CertificateValidation += value; }
			remove { Connection.CertificateValidation -= value; }
		}

		internal MailClient(string Server, int Port)
		{
			Connection = new Connection(this, Server, Port);
		}

		public bool IsEncrypted
		{
			get { return Connection.IsEncrypted; }
		}
	}
}
