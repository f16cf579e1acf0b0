using System.IO;

namespace DRADETEC.Net
{
	/// <summary>
	/// One message on the POP3 server. The streams are null until read; each read of them starts at byte 0.
	/// </summary>
	public class MailData
	{
		readonly PopClient Client;
		readonly string Number;
		byte[] Header;
		byte[] Data;

		public readonly string UID;
		/// <summary>Size in bytes as given by LIST.</summary>
		public readonly int Length;

		/// <summary>Raised while RETR data arrives; ReadLength is the bytes read so far.</summary>
		public event DataReceiveHandler BodyDataReceive;

		internal MailData(PopClient Client, string Number, string UID, int Length)
		{
			this.Client = Client;
			this.Number = Number;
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

		/// <summary>Reads the header (TOP n 0).</summary>
		public bool ReadHeader()
		{
			Header = Client.ReadData("TOP " + Number + " 0", null, this);
			return Header != null;
		}

		/// <summary>Reads the whole message (RETR).</summary>
		public bool ReadBody()
		{
			Data = Client.ReadData("RETR " + Number, BodyDataReceive, this);
			return Data != null;
		}

		/// <summary>Marks the message deleted (DELE); it goes when the session ends.</summary>
		public bool Delete()
		{
			try
			{
				return Client.Reply("DELE " + Number, "DELE " + Number);
			}
			catch (System.Exception)
			{
				return false;
			}
		}
	}
}
