namespace DRADETEC.Net
{
	/// <summary>
	/// One message on the POP3 server; its size is the one LIST gives.
	/// </summary>
	public class MailData : MessageData
	{
		readonly PopClient Client;
		readonly string Number;

		internal MailData(PopClient Client, string Number, string UID, int Length) : base(UID, Length)
		{
			this.Client = Client;
			this.Number = Number;
		}

		/// <summary>Reads the header (TOP n 0).</summary>
		public bool ReadHeader()
		{
			Header = Client.ReadData("TOP " + Number + " 0", null);
			return Header != null;
		}

		/// <summary>Reads the whole message (RETR).</summary>
		public bool ReadBody()
		{
			Data = Client.ReadData("RETR " + Number, this);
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
