using System.IO;

namespace DRADETEC.Net
{
	/// <summary>
	/// One message of an IMAP mailbox. Reading uses BODY.PEEK, so the message is not marked as seen.
	/// </summary>
	public class IMailData
	{
		readonly Mailbox Box;
		public readonly string UID;
		/// <summary>Size in bytes (RFC822.SIZE).</summary>
		public readonly int Length;
		byte[] Header;
		byte[] Data;

		/// <summary>Raised while the body arrives; ReadLength is the bytes read so far.</summary>
		public event DataReceiveHandler BodyDataReceive;

		internal IMailData(Mailbox Box, string UID, int Length)
		{
			this.Box = Box;
			this.UID = UID;
			this.Length = Length;
		}

		/// <summary>The header read by ReadHeader, from byte 0 on every read; null before.</summary>
		public Stream HeaderStream
		{
			get { return Header == null ? null : new MemoryStream(Header, false); }
		}

		/// <summary>The whole message read by ReadBody, from byte 0 on every read; null before.</summary>
		public Stream DataStream
		{
			get { return Data == null ? null : new MemoryStream(Data, false); }
		}

		public bool ReadHeader()
		{
			byte[] Bytes = Fetch("BODY.PEEK[HEADER]", false);
			if (Bytes == null)
			{
				return false;
			}
			Header = Bytes;
			return true;
		}

		public bool ReadBody()
		{
			byte[] Bytes = Fetch("BODY.PEEK[]", true);
			if (Bytes == null)
			{
				return false;
			}
			Data = Bytes;
			return true;
		}

		/// <summary>Flags the message \Deleted and expunges it, so it is gone from the mailbox.</summary>
		public void Delete()
		{
			Box.Select();
			Box.Client.Execute("UID STORE " + UID + " +FLAGS (\\Deleted)", "UID STORE " + UID + " +FLAGS (\\Deleted)", null, null);
			Box.Client.Execute("EXPUNGE", "EXPUNGE", null, null);
		}

		byte[] Fetch(string Item, bool Progress)
		{
			try
			{
				Box.Select();
				string Command = "UID FETCH " + UID + " (" + Item + ")";
				if (!Box.Client.Execute(Command, Command, null, Progress ? this : null))
				{
					return null;
				}
				return Box.Client.Literal;
			}
			catch (NetworkException)
			{
				return null;
			}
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
