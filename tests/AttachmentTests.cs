using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using vallerex;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	// Form2's attach button (button1_Click): search extensions, zips (password through InputBox), search words through %ComSpec% /c xdoc2txt.
	public class AttachmentTests : IDisposable
	{
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly string work = Path.Combine(Path.GetTempPath(), "vallerex-attach-" + Path.GetRandomFileName());
		readonly Timer answer = new Timer { Interval = 200 };
		readonly List<string> shown = new List<string>();
		string pick, password;

		public AttachmentTests()
		{
			Clean();
			Directory.CreateDirectory(work);
			WriteSettings("account_list.txt", "会社&");
			WriteSettings("config_会社.txt", "localhost", "pop", "none", "10110", "localhost", "none", "10025", "use",
				"vallerex", "vallerex-pass", "花子<vallerex@localhost>", "極秘,社外秘", "csv", "", "署名");
			// answers the open dialog with the file to pick, the password prompt with the password, and reads each message box
			answer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (f.GetType().Namespace == "vallerex") continue;
					if (f.GetType().GetField("owner", Any)?.GetValue(f) is FileDialog d)
					{
						// answered once; still open 5 s later (the file was not taken): cancelled, so that the test fails instead of hanging
						if (f.Tag is int ticks) { f.Tag = ticks + 1; if (ticks > 25) f.Close(); continue; }
						// goes to the file's folder first (the dialog may start in a folder that does not exist), then opens the file;
						// later, so that a message box the dialog shows is answered by the next tick
						ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(d);
						Button open = (Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(d);
						f.Tag = 0;
						f.BeginInvoke((Action)(() => { name.Text = Path.GetDirectoryName(pick); open.PerformClick(); name.Text = pick; open.PerformClick(); }));
					}
					else if (f.GetType().GetField("msgbox_text", Any) is FieldInfo text)
					{
						shown.Add((string)text.GetValue(f));
						f.Close();
					}
					else
					{
						f.Controls.OfType<TextBox>().Single().Text = password;
						f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
					}
				}
			};
			answer.Start();
		}

		public void Dispose() { answer.Dispose(); Clean(); Directory.Delete(work, true); }

		static void Clean() => DeleteData("account_list.txt", "config_*.txt");

		string Attach(Form2 f2, string file)
		{
			pick = file;
			shown.Clear();
			typeof(Form2).GetMethod("button1_Click", Any).Invoke(f2, new object[] { f2, EventArgs.Empty });
			return string.Join("", shown);
		}

		[Theory]
		[InlineData("")]
		[InlineData("himitsu")]
		public void AttachedFilesAreCheckedForExtensionsAndSearchWords(string zipPassword)
		{
			string src = Directory.CreateDirectory(Path.Combine(work, "src")).FullName;
			File.WriteAllText(Path.Combine(src, "議事録.txt"), "この資料は社外秘です。", Encoding.GetEncoding("Shift_JIS"));
			File.WriteAllText(Path.Combine(src, "data.csv"), "a,b\r\n");
			string zip = Path.Combine(work, "docs.zip");
			// names in Shift_JIS without the UTF-8 flag, as Japanese Windows tools write them
			new FastZip { Password = zipPassword == "" ? null : zipPassword, LegacyCodePage = 932, UseUnicode = false }.CreateZip(zip, src, false, "");
			password = zipPassword;
			Form2 f2 = new Form2();

			Assert.Equal("検索拡張子のファイルが添付されました。\r\n", Attach(f2, Path.Combine(src, "data.csv")));
			string msg = Attach(f2, zip);
			Assert.Contains("添付ファイルに包含されたdata.csvは、検索対象拡張子のファイルです。", msg);
			Assert.Contains("議事録.txt中には、検索ワード「社外秘」が含まれます。", msg);
			Assert.DoesNotContain("失敗", msg);
			Assert.Equal(new[] { "data.csv", "docs.zip" }, ((ListBox)typeof(Form2).GetField("listBox2", Any).GetValue(f2)).Items.Cast<string>());
			f2.Dispose();
		}

		[Fact]
		public void TheSearchFieldsAsEditedAreTheOnesChecked()
		{
			string src = Directory.CreateDirectory(Path.Combine(work, "src")).FullName;
			File.WriteAllText(Path.Combine(src, "議事録.txt"), "この資料は社外秘です。", Encoding.GetEncoding("Shift_JIS"));
			File.WriteAllText(Path.Combine(src, "data.csv"), "a,b\r\n");
			string zip = Path.Combine(work, "docs.zip");
			new FastZip().CreateZip(zip, src, false, "");
			password = "";
			Form2 f2 = new Form2();
			Control words = (Control)typeof(Form2).GetField("textBox2", Any).GetValue(f2), extensions = (Control)typeof(Form2).GetField("textBox7", Any).GetValue(f2);

			// a leading comma leaves no empty word; a cleared field searches nothing
			words.Text = ",社外秘";
			extensions.Text = "";
			Assert.Equal("議事録.txt中には、検索ワード「社外秘」が含まれます。\r\n", Attach(f2, zip));
			words.Text = "";
			Assert.Equal("", Attach(f2, zip));
			f2.Dispose();
		}
	}
}
