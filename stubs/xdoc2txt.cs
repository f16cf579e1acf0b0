// Stand-in for xdoc2txt.exe (a Windows program that prints the text of a document), which Form1
// looks for beside the program and Form2 runs through the command shell to look for search words.
// Prints on standard output (in the console's encoding, which the caller reads with) the text of an
// Office Open XML document (docx/xlsx/pptx: its XML parts without tags) or of a plain text file
// (UTF-8, else Shift_JIS). Options such as -i come before the file and are accepted as they are.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

class Xdoc2txt
{
	static void Main(string[] args)
	{
		string path = args[args.Length - 1];
		string ext = Path.GetExtension(path).ToLowerInvariant();
		if (ext == ".docx" || ext == ".xlsx" || ext == ".pptx") {
			using (ZipArchive zip = ZipFile.OpenRead(path))
				foreach (ZipArchiveEntry entry in zip.Entries) {
					if (!Regex.IsMatch(entry.FullName, "^(word|xl|ppt)/.*\\.xml$")) continue;
					string xml = new StreamReader(entry.Open(), Encoding.UTF8).ReadToEnd();
					xml = Regex.Replace(xml, "</(w:p|a:p|si|c)>", "\n");
					Console.Write(WebUtility.HtmlDecode(Regex.Replace(xml, "<[^>]*>", "")));
				}
			return;
		}
		byte[] bytes = File.ReadAllBytes(path);
		try {
			Console.Write(new UTF8Encoding(false, true).GetString(bytes));
		} catch (ArgumentException) {
			Console.Write(Encoding.GetEncoding("shift_jis").GetString(bytes));
		}
	}
}
