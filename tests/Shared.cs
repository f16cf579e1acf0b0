using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using vallerex;

namespace Vallerex.Tests
{
	// What the test classes share: the program's data folder and its settings files, the servers' Maildir, and reflection on the forms.
	static class Shared
	{
		internal const string Key = "ENCRYPTION_PASSWORD_PLACEHOLDER";
		internal const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
		// the folder that the program reads as Application.LocalUserAppDataPath
		internal static readonly string DataDir = Application.LocalUserAppDataPath;
		internal static readonly string Maildir = Path.Combine(Environment.GetEnvironmentVariable("VALLEREX_MAIL_DIR") ?? "/tmp/vallerex-mail", "Maildir");

		// a settings file as the program writes it: each line encrypted, Shift_JIS
		internal static void WriteSettings(string name, params string[] lines) =>
			File.WriteAllLines(Path.Combine(DataDir, name), lines.Select(l => Form1.EncryptString(l, Key)), Encoding.GetEncoding("Shift_JIS"));

		internal static void DeleteData(params string[] patterns)
		{
			foreach (string p in patterns)
				foreach (string f in Directory.GetFiles(DataDir, p)) File.Delete(f);
		}

		internal static void EmptyMaildir()
		{
			foreach (string f in Directory.GetFiles(Maildir + "/new").Concat(Directory.GetFiles(Maildir + "/cur"))) File.Delete(f);
		}

		internal static object Get(object o, string name) => o.GetType().GetField(name, All)?.GetValue(o);
		internal static void Call(object o, string name, EventArgs e = null) => o.GetType().GetMethod(name, All).Invoke(o, new object[] { o, e ?? EventArgs.Empty });
	}
}
