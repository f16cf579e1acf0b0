using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace DRADETEC.Net
{
	/// <summary>
	/// IMAP4rev1 client: connects (plain, SSL or STARTTLS), logs in and lists the mailboxes.
	/// Messages are read and deleted through <see cref="Mailbox"/> and <see cref="IMailData"/>.
	/// </summary>
	public class ImapClient : MailClient
	{
		const int Timeout = 30000;
		static readonly Regex LiteralEnd = new Regex(@"\{(\d+)\}$");
		static readonly Regex ListLine = new Regex(@"^\* LIST \([^)]*\) (?:NIL|""(?:[^""\\]|\\.)*"") (.*)$", RegexOptions.IgnoreCase);

		readonly BasicImapLogon Logon;
		readonly Counters.IdGenerator Ids = new Counters.IdGenerator();
		/// <summary>Name of the mailbox selected in this session.</summary>
		internal string Selected;
		/// <summary>The last literal {n} read by <see cref="Execute"/>.</summary>
		internal byte[] Literal;

		/// <summary>True while connected and logged in.</summary>
		public bool KeepAlive;

		public ImapClient(BasicImapLogon Logon, string Server, int Port) : base(Server, Port)
		{
			this.Logon = Logon;
		}

		/// <summary>Connects, reads the greeting, runs STARTTLS when asked and logs in. False on any failure.</summary>
		public bool Connect()
		{
			try
			{
				Connection.Open(AuthenticationProtocol == AuthenticationProtocols.SSL, Timeout);
				if (!Connection.ReadLine().StartsWith("* OK", StringComparison.OrdinalIgnoreCase))
				{
					throw new NetworkException();
				}
				if (AuthenticationProtocol == AuthenticationProtocols.StartTLS)
				{
					if (!Execute("STARTTLS", "STARTTLS", null, null))
					{
						throw new NetworkException();
					}
					Connection.StartTls();
				}
				if (!Execute("LOGIN " + Quote(Logon.UserName) + " " + Quote(Logon.Password), "LOGIN " + Quote(Logon.UserName) + " ********", null, null))
				{
					throw new NetworkException();
				}
				KeepAlive = true;
				return true;
			}
			catch (Exception)
			{
				Connection.Close();
				return false;
			}
		}

		/// <summary>Logs out and closes the connection; does nothing when already closed.</summary>
		public void Close()
		{
			if (Connection.IsOpen)
			{
				try
				{
					Execute("LOGOUT", "LOGOUT", null, null);
				}
				catch (NetworkException)
				{
				}
			}
			Connection.Close();
			KeepAlive = false;
			Selected = null;
		}

		/// <summary>All mailboxes (LIST "" "*").</summary>
		public Mailbox[] GetMailBox()
		{
			ArrayList Lines = new ArrayList();
			Execute("LIST \"\" \"*\"", "LIST \"\" \"*\"", Lines, null);
			ArrayList Boxes = new ArrayList();
			foreach (string Line in Lines)
			{
				Match m = ListLine.Match(Line);
				if (m.Success)
				{
					Boxes.Add(new Mailbox(this, Unquote(m.Groups[1].Value)));
				}
			}
			return (Mailbox[])Boxes.ToArray(typeof(Mailbox));
		}

		/// <summary>
		/// Sends one tagged command and reads up to its tagged reply; true when that reply is OK.
		/// Untagged lines go to Lines; a literal {n} is read by byte count into <see cref="Literal"/>
		/// (its text is joined to its line), reporting progress to Data.
		/// </summary>
		internal bool Execute(string Command, string Shown, ArrayList Lines, IMailData Data)
		{
			string Tag = Ids.NextId();
			Connection.WriteLine(Tag + Command, Tag + Shown);
			Literal = null;
			while (true)
			{
				string Line = Connection.ReadUntil("\r\n", true);
				if (Line.StartsWith(Tag, StringComparison.Ordinal))
				{
					return Line.Substring(Tag.Length).StartsWith("OK", StringComparison.OrdinalIgnoreCase);
				}
				Match m = LiteralEnd.Match(Line);
				while (m.Success)
				{
					Literal = ReadLiteral(int.Parse(m.Groups[1].Value), Data);
					Line = Line.Substring(0, m.Index) + Connection.Wire.GetString(Literal) + Connection.ReadUntil("\r\n", true);
					m = LiteralEnd.Match(Line);
				}
				if (Lines != null)
				{
					Lines.Add(Line);
				}
			}
		}

		byte[] ReadLiteral(int Count, IMailData Data)
		{
			byte[] Bytes = new byte[Count];
			int Offset = 0;
			do
			{
				byte[] Chunk = Connection.ReadBytes(Math.Min(Count - Offset, 65536));
				Array.Copy(Chunk, 0, Bytes, Offset, Chunk.Length);
				Offset += Chunk.Length;
				if (Data != null)
				{
					Data.OnBodyDataReceive(Offset);
				}
			}
			while (Offset < Count);
			return Bytes;
		}

		internal static string Quote(string Text)
		{
			return "\"" + Text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		static string Unquote(string Text)
		{
			if (Text.Length >= 2 && Text.StartsWith("\"") && Text.EndsWith("\""))
			{
				return Regex.Replace(Text.Substring(1, Text.Length - 2), @"\\(.)", "$1");
			}
			return Text;
		}
	}
}
