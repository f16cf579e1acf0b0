using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using vallerex;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	// The start (Form1's constructor reads the selected account and its histories) and the close (saves them).
	public class StartTests : IDisposable
	{
		readonly Timer answer = new Timer { Interval = 200 };

		public StartTests()
		{
			Clean();
			// answers every message box (any form that is not one of the program's)
			answer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.GetType().Namespace != "vallerex") f.Close(); };
			answer.Start();
		}

		public void Dispose() { answer.Dispose(); Clean(); }

		static void Clean() => DeleteData("account_list.txt", "config_*.txt", "*Send.txt", "*Receive.txt");

		[Fact]
		public void StartLoadsSelectedAccountAndCloseSavesHistories()
		{
			WriteSettings("account_list.txt", "別口", "会社&");
			WriteSettings("config_会社.txt", "localhost", "pop", "none", "10110", "localhost", "none", "10025", "use",
				"vallerex", "vallerex-pass", "花子<vallerex@localhost>", "----------", "----------", "", "署名");
			string rows = "2026/12/01 10:00,a@localhost,件名一,0,UID-1,2026/12/02 11:30,b@localhost,件名二,2,UID-2";
			File.WriteAllText(Path.Combine(DataDir, "会社Receive.txt"), Form1.EncryptString(rows, Key), Encoding.GetEncoding("Shift_JIS"));

			Form1 f1 = new Form1();
			Assert.EndsWith(" 会社", f1.Text);
			ListView received = (ListView)Get(f1, "listView1");
			Assert.Equal(new[] { "2026/12/01 10:00|a@localhost|件名一|0|UID-1", "2026/12/02 11:30|b@localhost|件名二|2|UID-2" },
				received.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
			Assert.Equal("localhost", ((TextBox)Get(f1, "txtAddress")).Text);

			// closing writes the rows back, encrypted, in the layout the start reads
			File.Delete(Path.Combine(DataDir, "会社Receive.txt"));
			f1.Show();
			f1.Close();
			string saved = File.ReadAllText(Path.Combine(DataDir, "会社Receive.txt"), Encoding.GetEncoding("Shift_JIS"));
			Assert.Equal(rows + ",", Form1.DecryptString(saved, Key));
			Assert.True(File.Exists(Path.Combine(DataDir, "会社Send.txt")));
		}

		[Fact]
		public void StartGoesOnPastAnEmptyAccountLineAndMissingSettings()
		{
			// an empty line in the account list is passed over by Form1 and Form2
			File.WriteAllLines(Path.Combine(DataDir, "account_list.txt"), new[] { "", Form1.EncryptString("会社&", Key) });
			WriteSettings("config_会社.txt", "localhost", "pop", "none", "10110", "localhost", "none", "10025", "use",
				"vallerex", "vallerex-pass", "花子<vallerex@localhost>", "----------", "----------", "", "署名");
			Form1 f1 = new Form1();
			Assert.EndsWith(" 会社", f1.Text);
			Form2 f2 = new Form2();
			Assert.Equal("localhost", ((TextBox)Get(f2, "txtAddress")).Text);
			f2.Dispose(); f1.Dispose();

			// the selected account's settings are gone: it says so and the splash closes
			File.Delete(Path.Combine(DataDir, "config_会社.txt"));
			f1 = new Form1();
			Assert.Empty(Application.OpenForms.OfType<SplashForm>());
			f1.Dispose();
		}
	}
}
