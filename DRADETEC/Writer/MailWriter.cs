using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>
	/// A message to send: sender, recipients, subject, text (ISO-2022-JP), further parts (an HTML
	/// part) and attached files, written as MIME. Bcc is given to the server only, never written.
	/// </summary>
	public class MailWriter
	{
		/// <summary>The sender, "name&lt;address&gt;" or "address".</summary>
		public string From = "";
		/// <summary>Recipients, each "name&lt;address&gt;" or "address", separated by ';' or ','.</summary>
		public string To = "";
		public string Cc = "";
		public string Bcc = "";
		public string Subject = "";
		public string Text = "";
		/// <summary>Alternatives to the text (the program's HtmlPart).</summary>
		public readonly List<IPart> Parts = new List<IPart>();
		/// <summary>Paths of the files to attach.</summary>
		public readonly List<string> Files = new List<string>();

		static readonly Regex AddressPattern = new Regex(@"^\s*(?<name>[^<>]*?)\s*<\s*(?<address>[^<>\s]+@[^<>\s]+)\s*>\s*$|^\s*(?<address>[^<>\s]+@[^<>\s]+)\s*$");

		/// <summary>The sender's address, for MAIL FROM.</summary>
		internal string Sender
		{
			get { return Addresses(From)[0][1]; }
		}

		/// <summary>Every To, Cc and Bcc address, for RCPT TO.</summary>
		internal List<string> Recipients
		{
			get { return Addresses(To + ";" + Cc + ";" + Bcc).ConvertAll(Address => Address[1]); }
		}

		/// <summary>Writes the whole message; an entry that holds no address throws StringIsNotMailAddressException.</summary>
		public void Write(Stream Output)
		{
			IPart Body = new TextPart(Text, Charsets.ISO_2022_JP, ContentTransferEncodings.SevenBit);
			if (Parts.Count > 0)
			{
				Body = new MultiPart("alternative", Body, Parts);
			}
			if (Files.Count > 0)
			{
				Body = new MultiPart("mixed", Body, Files.ConvertAll<IPart>(File => new FilePart(File)));
			}
			DateTime Now = DateTime.Now;
			HeaderCollection Headers = new HeaderCollection();
			Headers.Add("From", AddressList(From));
			if (Addresses(To).Count > 0)
			{
				Headers.Add("To", AddressList(To));
			}
			if (Addresses(Cc).Count > 0)
			{
				Headers.Add("Cc", AddressList(Cc));
			}
			Headers.Add("Subject", EncodeWords(Subject, 10));
			Headers.Add("Date", Now.ToString("ddd, d MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + Now.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", ""));
			Headers.Add("Message-ID", "<" + Guid.NewGuid().ToString("N") + Sender.Substring(Sender.LastIndexOf('@')) + ">");
			Headers.Add("MIME-Version", "1.0");
			foreach (HeaderString Header in Body.Headers)
			{
				Headers.Add(Header.Name, Header.Data);
			}
			WritePart(Output, Headers, Body);
		}

		/// <summary>Splits a list into (name, address) pairs.</summary>
		static List<string[]> Addresses(string Text)
		{
			List<string[]> List = new List<string[]>();
			foreach (string Item in Text.Split(';', ','))
			{
				if (Item.Trim().Length == 0)
				{
					continue;
				}
				Match Match = AddressPattern.Match(Item);
				if (!Match.Success)
				{
					throw new StringIsNotMailAddressException(Item.Trim());
				}
				List.Add(new string[] { Match.Groups["name"].Value, Match.Groups["address"].Value });
			}
			return List;
		}

		static string AddressList(string Text)
		{
			return string.Join(",\r\n ", Addresses(Text).ConvertAll(Address => Address[0].Length == 0 ? Address[1] : EncodeWords(Address[0], 10) + " <" + Address[1] + ">"));
		}

		/// <summary>
		/// Text that is not printable ASCII becomes RFC 2047 encoded words of at most Length
		/// characters each, folded onto lines of their own.
		/// </summary>
		internal static string EncodeWords(string Text, int Length)
		{
			if (Regex.IsMatch(Text, "^[\x20-\x7e]*$"))
			{
				return Text;
			}
			List<string> Words = new List<string>();
			for (int i = 0; i < Text.Length; i += Length)
			{
				Words.Add("=?" + MailConstants.Charset + "?B?" + Convert.ToBase64String(MailConstants.CharsetEncoding.GetBytes(Text.Substring(i, Math.Min(Length, Text.Length - i)))) + "?=");
			}
			return string.Join("\r\n ", Words);
		}

		/// <summary>Writes the header fields, a blank line and the part's body.</summary>
		internal static void WritePart(Stream Output, HeaderCollection Headers, IPart Part)
		{
			StringBuilder Text = new StringBuilder();
			foreach (HeaderString Header in Headers)
			{
				Text.Append(Header.Name).Append(": ").Append(Header.Data).Append("\r\n");
			}
			WriteText(Output, Text.Append("\r\n").ToString());
			Part.GetBodyStream().CopyTo(Output);
		}

		internal static void WriteText(Stream Output, string Text)
		{
			byte[] Bytes = Encoding.ASCII.GetBytes(Text);
			Output.Write(Bytes, 0, Bytes.Length);
		}
	}
}
