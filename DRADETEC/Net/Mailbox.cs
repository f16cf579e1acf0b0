using System.Collections;
using System.Text.RegularExpressions;

namespace DRADETEC.Net
{
	/// <summary>One IMAP mailbox as listed by <see cref="ImapClient.GetMailBox"/>.</summary>
	public class Mailbox
	{
		static readonly Regex UidSize = new Regex(@"UID (\d+)|RFC822\.SIZE (\d+)", RegexOptions.IgnoreCase);

		internal readonly ImapClient Client;
		public readonly string Name;

		internal Mailbox(ImapClient Client, string Name)
		{
			this.Client = Client;
			this.Name = Name;
		}

		/// <summary>The messages of this mailbox in UID order (size and UID only; nothing is read yet).</summary>
		public IMailData[] MailDatas
		{
			get
			{
				Select();
				ArrayList Lines = new ArrayList();
				Client.Execute("UID FETCH 1:* (UID RFC822.SIZE)", "UID FETCH 1:* (UID RFC822.SIZE)", Lines, null);
				ArrayList Datas = new ArrayList();
				foreach (string Line in Lines)
				{
					string Uid = null;
					int Length = 0;
					foreach (Match m in UidSize.Matches(Line))
					{
						if (m.Groups[1].Success)
						{
							Uid = m.Groups[1].Value;
						}
						else
						{
							Length = int.Parse(m.Groups[2].Value);
						}
					}
					if (Uid != null)
					{
						Datas.Add(new IMailData(this, Uid, Length));
					}
				}
				return (IMailData[])Datas.ToArray(typeof(IMailData));
			}
		}

		/// <summary>Selects this mailbox unless it is the one selected already.</summary>
		internal void Select()
		{
			if (Client.Selected != Name)
			{
				Client.Execute("SELECT " + ImapClient.Quote(Name), "SELECT " + ImapClient.Quote(Name), null, null);
				Client.Selected = Name;
			}
		}
	}
}
