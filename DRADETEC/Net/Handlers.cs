using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace DRADETEC.Net
{
	/// <summary>Direction of a protocol line passed in <see cref="MessageArgs"/>.</summary>
	public enum MessageTypes { Send, Receive }

	/// <summary>How the connection is encrypted.</summary>
	public enum AuthenticationProtocols
	{
		None,
		/// <summary>SSL on connect.</summary>
		SSL,
		/// <summary>STARTTLS (STLS on POP3) after the greeting.</summary>
		StartTLS,
		TLS = StartTLS,
	}

	public delegate void MessageReceiveHandler(object sender, MessageArgs e);
	public delegate void MessageSendHandler(object sender, MessageArgs e);
	public delegate void DataReceiveHandler(object sender, DataReceiveArgs e);
	public delegate void CertificateValidationHandler(object sender, CertificateValidationArgs e);

	/// <summary>Raised when the server's certificate has errors; the connection goes on unless Cancel is set.</summary>
	public class CertificateValidationArgs : CancelEventArgs
	{
		public readonly X509Certificate Certificate;
		public readonly SslPolicyErrors Errors;

		internal CertificateValidationArgs(X509Certificate Certificate, SslPolicyErrors Errors)
		{
			this.Certificate = Certificate;
			this.Errors = Errors;
		}
	}
}
