/*
 * Tests the settings, sent-mail and address-book forms by setting their controls and invoking
 * their private handlers. It then checks what new Form1 and Form2 instances read back from the
 * files those handlers write. A timer closes every non-program form every 200 ms, so message boxes
 * raised while forms load or save do not block. Clean deletes the account list, address book,
 * configs and histories before and after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using vallerex;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	// Form3 (settings), Form5 (sent mail), Form7 (address book), driven through their own handlers.
	public class FormsTests : IDisposable
	{
		/// <summary>
		/// 200 ms is the interval at which stray message boxes get closed.
		/// </summary>
		readonly Timer answer = new Timer { Interval = 200 };

		public FormsTests()
		{
			Clean();
			// answers every message box (any form that is not one of the program's)
			answer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.GetType().Namespace != "vallerex") f.Close(); };
			answer.Start();
		}

		public void Dispose() { answer.Dispose(); Clean(); }

		/// <summary>
		/// These patterns cover every data file the tests create, so each test starts with no
		/// accounts.
		/// </summary>
		static void Clean() => DeleteData("account_list.txt", "address.txt", "config_*.txt", "*Send.txt", "*Receive.txt");

		static string Text(object o, string name) => ((Control)Get(o, name)).Text;
		static void Set(object o, string name, string text) => ((Control)Get(o, name)).Text = text;

		// fills Form3 for one account of the test servers and presses its save button
		static void Save(Form1 f1, string account, bool imap)
		{
			// The Owner is set so that saving updates this Form1; the tests check its title and
			// fields afterwards.
			Form3 f3 = new Form3();
			f3.Owner = f1;
			Set(f3, "comboBox1", account);
			Set(f3, "textBox1", "localhost");
			((ComboBox)Get(f3, "comboBox2")).SelectedIndex = imap ? 1 : 0;
			// The port follows the protocol index: 10143 for IMAP (index 1) and 10110 for POP
			// (index 0).
			Set(f3, "textBox2", imap ? "10143" : "10110");
			Set(f3, "textBox3", "localhost");
			Set(f3, "textBox4", "10025");
			((CheckBox)Get(f3, "checkBox1")).Checked = true;
			Set(f3, "textBox5", "vallerex");
			Set(f3, "textBox6", "vallerex-pass");
			Set(f3, "textBox7", "花子<vallerex@localhost>");
			Set(f3, "textBox8", "");
			((TextBox)Get(f3, "textBox10")).Lines = new[] { "署名 " + account, "", "Tel 03" };
			// Button1Click saves the account and applies it to the owner.
			Call(f3, "Button1Click");
		}

		/// <summary>
		/// Adds a sent row through ReceiveData2. The array holds id, time, To, subject, body, HTML,
		/// files, an empty field, Cc and Bcc. The subject ends up in SubItems[2].
		/// </summary>
		static void Sent(Form1 f1, string subject) =>
			f1.ReceiveData2 = new[] { "1", "2026/12/14 10:00:00", "to@localhost", subject, "本文", "<html></html>", "a.txt", "", "cc@localhost", "bcc@localhost" };

		static ListView List(Form1 f1, string name) => (ListView)Get(f1, name);

		[Fact]
		public void SettingsSavedByForm3AreReadByForm1AndForm2()
		{
			Form1 f1 = new Form1();
			Save(f1, "pop", false);
			// Form1's title ends with the current account's name.
			Assert.EndsWith("pop", f1.Text);

			// A second Form1 reads the same files, as a restart would.
			Form1 again = new Form1();
			Assert.EndsWith("pop", again.Text);
			Assert.Equal("localhost", Text(again, "txtAddress"));
			Assert.Equal("10110", Text(again, "txPort"));
			Assert.Equal("10025", Text(again, "txsmtpPort"));
			Assert.Equal("花子<vallerex@localhost>", Text(again, "txSender"));

			Form2 f2 = new Form2();
			Assert.Equal("localhost", Text(f2, "txtAddress"));
			Assert.Equal("10025", Text(f2, "txPort"));
			Assert.Equal("花子<vallerex@localhost>", Text(f2, "txSender"));
			Assert.Contains("署名 pop", Text(f2, "textBody"));
			Assert.Equal("----------", Text(f2, "textBox2"));
			f2.Dispose(); again.Dispose(); f1.Dispose();
		}

		[Fact]
		public void SwitchingAccountsSavesAndSwapsTheHistories()
		{
			Form1 f1 = new Form1();
			Save(f1, "pop", false);
			// Gives the pop account one sent row and one received row, so the later swap back can
			// be checked.
			Sent(f1, "pop-mail");
			List(f1, "listView1").Items.Add(new ListViewItem(new[] { "2026/12/14", "from@localhost", "pop-in", "0", "uid1" }));

			// Saving a new account switches to it and starts with both lists empty.
			Save(f1, "imap", true);
			Assert.EndsWith("imap", f1.Text);
			Assert.Equal("10143", Text(f1, "txPort"));
			Assert.Empty(List(f1, "listView1").Items);
			Assert.Empty(List(f1, "listView2").Items);
			Sent(f1, "imap-mail");

			// the known account is chosen again from Form3's combo, which loads its settings
			Form3 f3 = new Form3();
			// The account combo starts on the current account, imap.
			f3.Owner = f1;
			ComboBox accounts = (ComboBox)Get(f3, "comboBox1");
			Assert.Equal("imap", accounts.Text);
			// Choosing a known account fills its saved port and protocol index before saving.
			accounts.SelectedIndex = accounts.Items.IndexOf("pop");
			Assert.Equal("10110", Text(f3, "textBox2"));
			Assert.Equal(0, ((ComboBox)Get(f3, "comboBox2")).SelectedIndex);
			Call(f3, "Button1Click");

			// Switching back restores pop's settings and both of its lists. The imap history was
			// written out when imap was left.
			Assert.EndsWith("pop", f1.Text);
			Assert.Equal("10110", Text(f1, "txPort"));
			Assert.Equal("pop-in", List(f1, "listView1").Items.Cast<ListViewItem>().Single().SubItems[2].Text);
			Assert.Equal("pop-mail", List(f1, "listView2").Items.Cast<ListViewItem>().Single().SubItems[2].Text);
			Assert.True(File.Exists(Path.Combine(DataDir, "imapSend.txt")));

			// A restart opens the last account used, with its sent history.
			Form1 restart = new Form1();
			Assert.EndsWith("pop", restart.Text);
			Assert.Equal("pop-mail", List(restart, "listView2").Items[0].SubItems[2].Text);
			restart.Dispose(); f1.Dispose();
		}

		[Fact]
		public void SentRowOpensForm5WithItsFields()
		{
			Form1 f1 = new Form1();
			Save(f1, "pop", false);
			f1.Show();
			((TabControl)Get(f1, "tabControl1")).SelectedTab = (TabPage)Get(f1, "tabPage3");
			Sent(f1, "件名");
			// Double-clicking the selected sent row opens Form5, which Form1 keeps in frm5.
			List(f1, "listView2").Items[0].Selected = true;
			Call(f1, "listView2_DoubleClick");
			Form5 f5 = (Form5)Get(f1, "frm5");
			string[] shown = Enumerable.Range(1, 9).Select(i => Text(f5, "textBox" + i)).ToArray();
			// textBox1 to textBox9 show the time, To, subject, body and files, then the account
			// name, the empty eighth field, Cc and Bcc.
			Assert.Equal(new[] { "2026/12/14 10:00:00", "to@localhost", "件名", "本文", "a.txt", "pop", "", "cc@localhost", "bcc@localhost" }, shown);
			// The HTML is not shown in a text box but is handed to Form5.
			Assert.Equal("<html></html>", f5.receiveData5);
			f5.Dispose(); f1.Dispose();
		}

		[Fact]
		public void AddressesSavedByForm7AreOfferedByForm2()
		{
			Form7 f7 = new Form7();
			// Each Button1Click adds the address typed into textBox1.
			foreach (string a in new[] { "a@localhost", "b@localhost", "c@localhost" })
			{
				Set(f7, "textBox1", a);
				Call(f7, "Button1Click");
			}
			((ListBox)Get(f7, "listBox1")).SelectedIndex = 1;
			// Button2Click removes the selected entry at index 1; Button3Click saves the book.
			Call(f7, "Button2Click");
			Call(f7, "Button3Click");

			Form2 f2 = new Form2();
			// Form2's To combo offers the saved addresses in their saved order.
			Assert.Equal(new[] { "a@localhost", "c@localhost" }, ((ComboBox)Get(f2, "textToAddressCombo")).Items.Cast<string>());
			f2.Dispose();

			// an emptied book leaves no file, so Form2 offers no empty address
			f7 = new Form7();
			// A reopened book loads both saved entries. Clearing them and saving deletes the file
			// instead of writing an empty one.
			ListBox list = (ListBox)Get(f7, "listBox1");
			Assert.Equal(2, list.Items.Count);
			list.Items.Clear();
			Call(f7, "Button3Click");
			Assert.False(File.Exists(Path.Combine(DataDir, "address.txt")));
		}
	}
}
