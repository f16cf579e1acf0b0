namespace DRADETEC.Net
{
	/// <summary>
	/// One message of an IMAP mailbox. Reading uses BODY.PEEK, so the message is not marked as seen.
	/// </summary>
	public class IMailData : MessageData
	{
		readonly Mailbox Box;

		internal IMailData(Mailbox Box, string UID, int Length) : base(UID, Length)
		{
			this.Box = Box;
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
	}
}
