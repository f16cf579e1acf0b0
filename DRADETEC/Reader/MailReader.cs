using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DRADETEC.Reader.Header;

namespace DRADETEC.Reader
{
	/// <summary>
	/// Reads a MIME message: its headers, texts, parts and attached files.
	/// </summary>
	public class MailReader
	{
		private static Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
		private static Regex EncodedWord = new Regex(@"=\?([^?\s]+)\?([BbQq])\?([^?\s]*)\?=");

		private HeaderCollection headerCollection = new HeaderCollection();
		private ContentType contentType;
		private string mainText = "";
		private List<MailReader> partCollection = new List<MailReader>();
		private List<File> fileCollection = new List<File>();

		/// <summary>
		/// Reads a message from a stream, from byte 0 when the stream can seek.
		/// </summary>
		/// <param name="HeaderOnly">true reads the headers only</param>
		public MailReader(Stream Stream, bool HeaderOnly) : this(Split(ReadAll(Stream)), HeaderOnly)
		{
		}

		/// <summary>
		/// Reads a message from a file.
		/// </summary>
		/// <param name="HeaderOnly">true reads the headers only</param>
		public MailReader(string Path, bool HeaderOnly) : this(Split(System.IO.File.ReadAllBytes(Path)), HeaderOnly)
		{
		}

		private MailReader(string[] Lines, bool HeaderOnly) : this(Lines, 0, Lines.Length, HeaderOnly)
		{
		}

		/// <summary>
		/// Reads the message held in Lines[Start] to Lines[End - 1].
		/// </summary>
		private MailReader(string[] Lines, int Start, int End, bool HeaderOnly)
		{
			int i = Start;
			List<string> fields = new List<string>();
			for(; i < End && Lines[i].Length > 0; i++){
				if((Lines[i][0] == ' ' || Lines[i][0] == '\t') && fields.Count > 0){
					fields[fields.Count - 1] += Lines[i];
				}else{
					fields.Add(Lines[i]);
				}
			}
			foreach(string field in fields){
				int colon = field.IndexOf(':');
				if(colon > 0){
					headerCollection.AddOrMerge(new HeaderString(field.Substring(0, colon).Trim().ToLower(), DecodeWords(field.Substring(colon + 1)).Trim()));
				}
			}
			string type = headerCollection["Content-Type"];
			contentType = new ContentType(type);
			if(HeaderOnly || i >= End){
				return;
			}
			i++;
			if(contentType.Types == ContentType.MIMETypes.Multipart){
				// Parts of nested multiparts are listed in order; attached files go to FileCollection.
				string delimiter = "--" + Parameter(type, "boundary");
				int from = -1;
				for(int j = i; j <= End; j++){
					string line = j < End ? Lines[j].TrimEnd() : delimiter + "--";
					if(line != delimiter && line != delimiter + "--"){
						continue;
					}
					if(from >= 0){
						MailReader part = new MailReader(Lines, from, j, false);
						fileCollection.AddRange(part.fileCollection);
						if(part.contentType.Types == ContentType.MIMETypes.Multipart){
							partCollection.AddRange(part.partCollection);
						}else if(part.FileCount == 0){
							partCollection.Add(part);
						}
					}
					if(line != delimiter){
						break;
					}
					from = j + 1;
				}
				// The main text of a multipart is its first text.
				if(partCollection.Count > 0){
					mainText = partCollection[0].mainText;
				}
				return;
			}
			string body = Decode(string.Join("\r\n", Lines, i, End - i), headerCollection["Content-Transfer-Encoding"]);
			string disposition = headerCollection["Content-Disposition"];
			string name = Parameter(disposition, "filename") ?? Parameter(type, "name");
			string extended = Parameter(disposition, @"filename\*") ?? Parameter(type, @"name\*");
			if(name == null && extended != null && extended.Split('\'').Length == 3){
				// RFC 2231: charset'language'percent-encoded
				string[] p = extended.Split('\'');
				name = GetEncoding(p[0]).GetString(Latin1.GetBytes(Regex.Replace(p[2], "%([0-9A-Fa-f]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString())));
			}
			if(name != null){
				fileCollection.Add(new File(name, Latin1.GetBytes(body)));
			}else if(contentType.Types == ContentType.MIMETypes.Text){
				mainText = GetEncoding(Parameter(type, "charset") ?? MailConstants.Charset).GetString(Latin1.GetBytes(body));
			}
		}

		/// <summary>
		/// The headers of the message or part.
		/// </summary>
		public HeaderCollection HeaderCollection{
			get{ return headerCollection; }
		}

		/// <summary>
		/// The Content-Type of the message or part.
		/// </summary>
		public ContentType ContentType{
			get{ return contentType; }
		}

		/// <summary>
		/// The decoded text; for a multipart, the text of its first part.
		/// </summary>
		public string MainText{
			get{ return mainText; }
		}

		/// <summary>
		/// The parts that are not attached files, nested multiparts included. Empty for a single part.
		/// </summary>
		public List<MailReader> PartCollection{
			get{ return partCollection; }
		}

		/// <summary>
		/// The attached files, nested multiparts included.
		/// </summary>
		public List<File> FileCollection{
			get{ return fileCollection; }
		}

		/// <summary>
		/// Number of attached files.
		/// </summary>
		public int FileCount{
			get{ return fileCollection.Count; }
		}

		private static byte[] ReadAll(Stream Stream)
		{
			if(Stream.CanSeek){
				Stream.Position = 0;
			}
			MemoryStream buffer = new MemoryStream();
			Stream.CopyTo(buffer);
			return buffer.ToArray();
		}

		/// <summary>
		/// Lines of the raw bytes, one char a byte.
		/// </summary>
		private static string[] Split(byte[] Data)
		{
			return Regex.Split(Latin1.GetString(Data), "\r?\n");
		}

		/// <summary>
		/// A parameter of a header value, or null.
		/// </summary>
		private static string Parameter(string Value, string Name)
		{
			Match m = Regex.Match(Value ?? "", @"(?:^|;)\s*" + Name + @"\s*=\s*(?:""([^""]*)""|([^;\s]*))", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value + m.Groups[2].Value : null;
		}

		/// <summary>
		/// Undoes base64 and quoted-printable; bytes stay one char a byte.
		/// </summary>
		private static string Decode(string Body, string TransferEncoding)
		{
			switch((TransferEncoding ?? "").ToLower()){
				case "base64":
					string s = Regex.Replace(Body, "[^A-Za-z0-9+/]", "");
					return Latin1.GetString(Convert.FromBase64String(s.PadRight((s.Length + 3) / 4 * 4, '=')));
				case "quoted-printable":
					return Regex.Replace(Body, @"[ \t]*=\r?\n|=([0-9A-Fa-f]{2})", m => m.Groups[1].Success ? ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString() : "");
				default:
					return Body;
			}
		}

		private static Encoding GetEncoding(string Charset)
		{
			try{
				return System.Text.Encoding.GetEncoding(Charset.Split('*')[0]);
			}catch{
				return MailConstants.CharsetEncoding;
			}
		}

		/// <summary>
		/// Decodes the RFC 2047 words of a header; words with only white space between are joined.
		/// </summary>
		private static string DecodeWords(string Value)
		{
			StringBuilder text = new StringBuilder();
			StringBuilder bytes = new StringBuilder();
			string charset = null;
			int last = 0;
			foreach(Match m in EncodedWord.Matches(Value)){
				string between = Value.Substring(last, m.Index - last);
				bool adjacent = charset != null && between.Trim().Length == 0;
				if(!adjacent || !charset.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase)){
					if(charset != null){
						text.Append(GetEncoding(charset).GetString(Latin1.GetBytes(bytes.ToString())));
					}
					bytes.Length = 0;
				}
				if(!adjacent){
					text.Append(DecodeRaw(between));
				}
				charset = m.Groups[1].Value;
				string word = m.Groups[3].Value;
				bytes.Append(m.Groups[2].Value.ToUpper() == "B" ? Decode(word, "base64") : Decode(word.Replace('_', ' '), "quoted-printable"));
				last = m.Index + m.Length;
			}
			if(charset != null){
				text.Append(GetEncoding(charset).GetString(Latin1.GetBytes(bytes.ToString())));
			}
			return text.Append(DecodeRaw(Value.Substring(last))).ToString();
		}

		/// <summary>
		/// Header text that is not encoded: JIS when it holds ESC, else UTF-8 or Shift_JIS when it holds 8-bit bytes.
		/// </summary>
		private static string DecodeRaw(string Value)
		{
			if(Value.IndexOf('\x1b') >= 0){
				return MailConstants.CharsetEncoding.GetString(Latin1.GetBytes(Value));
			}
			if(!Regex.IsMatch(Value, "[\x80-\xff]")){
				return Value;
			}
			try{
				return new UTF8Encoding(false, true).GetString(Latin1.GetBytes(Value));
			}catch(ArgumentException){
				return System.Text.Encoding.GetEncoding("shift_jis").GetString(Latin1.GetBytes(Value));
			}
		}
	}
}
