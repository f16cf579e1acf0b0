using System;
using System.IO;
using DRADETEC.Pop.Command;

namespace DRADETEC.Net
{
	/// <summary>
	/// POP3 client: connects (plain, SSL or STLS), logs on and lists the messages as <see cref="MailData"/>.
	/// Deletions take effect when <see cref="Close"/> ends the session.
	/// </summary>
	public class PopClient : MailClient
	{
		const int Timeout = 30000;

		readonly BasicPopLogon Logon;

		/// <summary>True while connected; the program sets it false before Close.</summary>
		public bool KeepAlive { get; set; }

		/// <summary>The messages in the server's order.</summary>
		public MailData[] MailDatas { get; private set; }

		public PopClient(BasicPopLogon Logon, string Server, int Port) : base(Server, Port)
		{
			this.Logon = Logon;
			MailDatas = new MailData[0];
		}

		/// <summary>Connects, logs on and reads UIDL and LIST; false on any failure.</summary>
		public bool Connect()
		{
			try
			{
				Connection.Open(AuthenticationProtocol == AuthenticationProtocols.SSL, Timeout);
				if (!Reply(null, null))
				{
					return false;
				}
				if (AuthenticationProtocol == AuthenticationProtocols.StartTLS)
				{
					if (!Reply("STLS", "STLS"))
					{
						return false;
					}
					Connection.StartTls();
				}
				if (!Reply("USER " + Logon.User, "USER " + Logon.User) || !Reply("PASS " + Logon.Password, "PASS ********"))
				{
					return false;
				}
				PopUidlCommand Uidl = new PopUidlCommand();
				PopListCommand List = new PopListCommand();
				if (!Uidl.Execute(Connection) || !List.Execute(Connection))
				{
					return false;
				}
				// Both listings hold the same messages in the same order, after their +OK line.
				string[] Uids = Uidl.UidlResponse.Split(new string[] { "\r\n" }, StringSplitOptions.None);
				string[] Sizes = List.ListResponse.Split(new string[] { "\r\n" }, StringSplitOptions.None);
				MailData[] Datas = new MailData[Uids.Length - 1];
				for (int i = 1; i < Uids.Length; i++)
				{
					string[] Uid = Uids[i].Split(' ');
					Datas[i - 1] = new MailData(this, Uid[0], Uid[1], int.Parse(Sizes[i].Split(' ')[1]));
				}
				MailDatas = Datas;
				KeepAlive = true;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Ends the session with QUIT (so deletions take effect) and closes the connection.</summary>
		public void Close()
		{
			if (Connection.IsOpen)
			{
				try
				{
					Reply("QUIT", "QUIT");
				}
				catch (Exception)
				{
				}
			}
			Connection.Close();
			KeepAlive = false;
		}

		/// <summary>Sends a line (none when null) and reads a one-line reply; true on +OK.</summary>
		internal bool Reply(string Line, string Shown)
		{
			if (Line != null)
			{
				Connection.WriteLine(Line, Shown);
			}
			return new PopLineCommand().Execute(Connection);
		}

		/// <summary>
		/// Sends RETR or TOP and reads the message lines up to the lone dot, undoing the dot-stuffing;
		/// null on failure. Progress is raised as the data arrives, and once at the end.
		/// </summary>
		internal byte[] ReadData(string Command, MessageData Progress)
		{
			try
			{
				if (!Reply(Command, Command))
				{
					return null;
				}
				MemoryStream Data = new MemoryStream();
				long Shown = 0;
				while (true)
				{
					string Line = Connection.ReadUntil("\r\n", false);
					bool End = Line == ".";
					if (!End)
					{
						byte[] Bytes = Connection.Wire.GetBytes((Line.StartsWith(".") ? Line.Substring(1) : Line) + "\r\n");
						Data.Write(Bytes, 0, Bytes.Length);
					}
					if (Progress != null && (End || Data.Length - Shown >= 8192))
					{
						Shown = Data.Length;
						Progress.OnBodyDataReceive((int)Data.Length);
					}
					if (End)
					{
						return Data.ToArray();
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
