using System.IO;

namespace DRADETEC.Net
{
	/// <summary>
	/// One message on the server, as <see cref="MailData"/> (POP3) and <see cref="IMailData"/> (IMAP) read it.
	/// The streams are null until read; each read of them starts at byte 0.
	/// </summary>
	public abstract class MessageData
	{
		public readonly string UID;
		/// <summary>Size in bytes as the server gives it.</summary>
		public readonly int Length;
		internal byte[] Header;
		internal byte[] Data;

		/// <summary>Raised while the body arrives; ReadLength is the bytes read so far.</summary>
		public event DataReceiveHandler BodyDataReceive;

		internal MessageData(string UID, int Length)
		{
			this.UID = UID;
			this.Length = Length;
		}

		public Stream HeaderStream
		{
			get { return Header == null ? null : new MemoryStream(Header, false); }
		}

		public Stream DataStream
		{
			get { return Data == null ? null : new MemoryStream(Data, false); }
		}

		internal void OnBodyDataReceive(int ReadLength)
		{
			if (BodyDataReceive != null)
			{
				BodyDataReceive(this, new DataReceiveArgs(ReadLength));
			}
		}
	}
}
