/*
 * Tests the compose form by running its own handlers under a live Form1. Mail goes out through the
 * local SMTP port 10025 and is checked over POP on 10110 or in the Maildir files. A WinForms
 * timer, started in the constructor, answers the modal dialogs that the handlers open: each
 * message box has its text recorded in said and gets Yes, and each save dialog is given
 * work/saved.html. Every test starts from the single account that Settings writes. Clean removes
 * settings, histories and kept files before and after each test. The "mailserver" collection stops
 * these tests running in parallel with the other server tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DRADETEC.Net;
using MailReader = DRADETEC.Reader.MailReader;
using vallerex;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	// Form2's send button, its draft on closing, colour combo and save-HTML button; Form6's reply; against the project's servers.
	[Collection("mailserver")]
	public class ComposeTests : IDisposable
	{
		/// <summary>
		/// A fixed folder under the temp path that holds the attachment source and the saved HTML.
		/// Dispose deletes it recursively.
		/// </summary>
		readonly string work = Path.Combine(Path.GetTempPath(), "vallerex-compose");
		/// <summary>
		/// A WinForms timer ticks through the message loop that a modal dialog runs. This is how a
		/// blocking ShowDialog inside a handler still gets answered every 100 ms.
		/// </summary>
		readonly Timer answer = new Timer { Interval = 100 };
		/// <summary>
		/// The texts of the answered message boxes, in order. Tests use it to prove which prompts
		/// appeared, or that none did.
		/// </summary>
		readonly List<string> said = new List<string>();

		public ComposeTests()
		{
			// The same data names are reused by every test, so leftovers from an earlier run are
			// cleared first.
			Clean();
			Directory.CreateDirectory(work);
			// The attachment has a non-ASCII name and content. The send test compares the kept
			// copy against this content.
			File.WriteAllText(Path.Combine(work, "添付.txt"), "中身");
			// The right password. The refused-login test overwrites the config with a wrong one.
			Settings("vallerex-pass");
			// a message box is noted and answered "yes"; a save dialog gets work/saved.html
			answer.Tick += (s, e) =>
			{
				// Copied to an array because answering a form can close it and change OpenForms
				// during the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					// The program's own forms are skipped; only framework dialogs are answered.
					if (f.GetType().Namespace == "vallerex") continue;
					// A form whose owner is a FileDialog is the save dialog. Its private filename
					// box is filled and its private save handler is invoked, so no real input is
					// needed.
					if (Get(f, "owner") is FileDialog d)
					{
						((Control)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(d)).Text = Path.Combine(work, "saved.html");
						typeof(FileDialog).GetMethod("OnClickOpenSaveButton", All).Invoke(d, new object[] { d, EventArgs.Empty });
					}
					else { said.Add((string)Get(f, "msgbox_text")); f.DialogResult = DialogResult.Yes; }
				}
			};
			// Started here so it is already running when the first handler opens a dialog.
			answer.Start();
		}

		public void Dispose()
		{
			// The timer is stopped first so no tick touches forms while they are being disposed.
			answer.Dispose();
			// Disposes forms a test left open, such as the Form2 that stays open after a refused
			// login.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
			Clean();
			Directory.Delete(work, true);
		}

		void Clean()
		{
			EmptyMaildir();
			// The patterns cover the account list, per-account configs, send and receive
			// histories, and the attachment-named file the draft test writes in DataDir.
			DeleteData("account_list.txt", "config_*.txt", "*Send.txt", "*Receive.txt", "*添付.txt");
			// The per-account folder where Form2 keeps copies of sent files, one subfolder per
			// sent row.
			if (Directory.Exists(Path.Combine(DataDir, "会社_mail_data"))) Directory.Delete(Path.Combine(DataDir, "会社_mail_data"), true);
		}

		void Settings(string password)
		{
			// One account. Its config file name, config_会社.txt, follows from the account name.
			WriteSettings("account_list.txt", "会社&");
			// Positional values. The ports 10110 (POP) and 10025 (SMTP) must match the local
			// servers the tests read back from. Only the password varies between tests.
			WriteSettings("config_会社.txt", "localhost", "pop", "none", "10110", "localhost", "TLS", "10025", "use",
				"vallerex", password, "花子<vallerex@localhost>", "----------", "----------", "", "署名");
		}

		static Control C(object o, string name) => (Control)Get(o, name);
		/// <summary>
		/// listView2 is Form1's sent list; each sent mail or saved draft adds one row there.
		/// </summary>
		static ListViewItem[] Sent(Form1 f1) => ((ListView)Get(f1, "listView2")).Items.Cast<ListViewItem>().ToArray();
		/// <summary>
		/// Skips the first subitem (the row's Text, a time or "未送信"), so index 0 is To, 1 subject,
		/// 2 body, 3 HTML, 4 file names, 6 Cc and 7 Bcc.
		/// </summary>
		static string[] Fields(ListViewItem row) => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text).ToArray();

		// Form2 as the 送信 menu opens it, filled with To, Cc, Bcc, subject, body and the file
		Form2 Compose(Form1 f1, string to, string cc, string bcc)
		{
			// Opened through the menu handler so that Form1 holds the new form in frm2, which the
			// tests read it back from.
			f1.送信sToolStripMenuItem_Click(f1, EventArgs.Empty);
			Form2 f2 = (Form2)Get(f1, "frm2");
			C(f2, "textBox3").Text = to;
			C(f2, "textBox4").Text = cc;
			C(f2, "textBox5").Text = bcc;
			C(f2, "textSubject").Text = "見積りの件";
			C(f2, "textBody").Text = "本文です。";
			((ListBox)Get(f2, "listBox1")).Items.Add(Path.Combine(work, "添付.txt"));
			((ListBox)Get(f2, "listBox2")).Items.Add("添付.txt");
			// listBox1 holds full paths and listBox2 the names shown, one entry each, kept in
			// step.
			return f2;
		}

		[Fact]
		public void SendsThroughForm2RecordsTheRowAndKeepsTheFiles()
		{
			Form1 f1 = new Form1();
			// Recipients use Form2's box format, each ending in ";\r\n". The row keeps this text
			// verbatim.
			Form2 f2 = Compose(f1, "vallerex@localhost;\r\n", "", "");
			((WebBrowser)Get(f2, "webBrowser1")).DocumentText = "<html><body bgcolor=\"White\"><p>お知らせ</p></body></html>";
			((Button)Get(f2, "btnSend")).PerformClick();
			// A successful send closes and disposes Form2, and no message box appears.
			Assert.True(f2.IsDisposed);
			Assert.Empty(said);

			ListViewItem row = Sent(f1).Single();
			Assert.Equal(new[] { "vallerex@localhost;\r\n", "見積りの件", "本文です。" }, Fields(row).Take(3));
			// Skip(4) gives the file names, each ending in ';', then three empty fields because
			// there is no Cc or Bcc.
			Assert.Equal(new[] { "添付.txt;", "", "", "" }, Fields(row).Skip(4));
			Assert.Contains("bgcolor=\"White\"", Fields(row)[3]);
			// The kept copy sits in a folder named after the row's Text, with every '/' and ':'
			// turned into '_'; for example "10:00" becomes "10_00".
			string kept = Path.Combine(DataDir, "会社_mail_data", row.Text.Replace("/", "_").Replace(":", "_"), "添付.txt");
			Assert.Equal("中身", File.ReadAllText(kept));

			// The delivered mail is read back over POP to check its headers, its plain and HTML
			// parts, and its attachment.
			PopClient pop = new PopClient(new BasicPopLogon("vallerex", "vallerex-pass"), "localhost", 10110);
			Assert.True(pop.Connect());
			MailData data = pop.MailDatas.Single();
			Assert.True(data.ReadBody());
			pop.KeepAlive = false;
			pop.Close();
			// The From is expected with a space inserted between the display name and '<', unlike
			// the setting it came from.
			MailReader m = new MailReader(data.DataStream, false);
			Assert.Equal("見積りの件", m.HeaderCollection["subject"]);
			Assert.Equal("花子 <vallerex@localhost>", m.HeaderCollection["from"]);
			Assert.Equal("本文です。", m.MainText);
			Assert.Contains("bgcolor=\"White\"><p>お知らせ</p>", m.PartCollection[1].MainText);
			Assert.Equal("添付.txt", m.FileCollection.Single().FileName);
			f1.Dispose();
		}

		[Fact]
		public void CcAndBccAreDeliveredBccIsNotWritten()
		{
			Form1 f1 = new Form1();
			Form2 f2 = Compose(f1, "vallerex@localhost;\r\n", "花子<cc@localhost>;\r\n", "bcc@localhost;\r\nbcc2@localhost;\r\n");
			// A fresh token in the body picks out this test's deliveries from any other files in
			// the Maildir.
			string token = C(f2, "textBody").Text = Guid.NewGuid().ToString("N");
			((Button)Get(f2, "btnSend")).PerformClick();
			// All four addresses land in the same mailbox, one file per recipient. The address is
			// read from the first line after its first 14 characters, up to the line end.
			string[] mails = Directory.GetFiles(Maildir + "/new").Select(File.ReadAllText).Where(t => t.Contains(token)).ToArray();
			// With ordinal sorting, "bcc2" comes before "bcc@" because '2' sorts before '@'.
			Assert.Equal(new[] { "bcc2@localhost", "bcc@localhost", "cc@localhost", "vallerex@localhost" },
				mails.Select(t => t.Substring(14, t.IndexOf("\r\n") - 14)).OrderBy(a => a, StringComparer.Ordinal));
			foreach (string t in mails)
			{
				// Takes the header block from after the first line up to the blank line. The Cc
				// must appear there and no Bcc may.
				string head = t.Substring(t.IndexOf("\r\n") + 2, t.IndexOf("\r\n\r\n") - t.IndexOf("\r\n"));
				Assert.Contains("<cc@localhost>", head);
				Assert.DoesNotContain("bcc", head.ToLower());
			}
			// The row still records the Cc and Bcc texts verbatim, even though the Bcc is never
			// written into the mail.
			Assert.Equal(new[] { "花子<cc@localhost>;\r\n", "bcc@localhost;\r\nbcc2@localhost;\r\n" }, Fields(Sent(f1).Single()).Skip(6));
			f1.Dispose();
		}

		[Fact]
		public void RefusedLoginIsShownAndNothingIsRecorded()
		{
			// Overwrites the constructor's settings so the SMTP login is refused with a 535 reply.
			Settings("wrong-pass");
			Form1 f1 = new Form1();
			Form2 f2 = Compose(f1, "vallerex@localhost", "", "");
			((Button)Get(f2, "btnSend")).PerformClick();
			// The single message box starts with the failure text, followed by the server's 535
			// reply.
			Assert.StartsWith("送信に失敗しました。\r\n535", said.Single());
			// On failure the form stays open, no row is added, nothing is delivered and no
			// kept-files folder is created.
			Assert.False(f2.IsDisposed);
			Assert.Empty(Sent(f1));
			Assert.Empty(Directory.GetFiles(Maildir + "/new"));
			Assert.False(Directory.Exists(Path.Combine(DataDir, "会社_mail_data")));
			f1.Dispose();
		}

		[Fact]
		public void ClosingUnsentKeepsADraftThatReopens()
		{
			// a file of an earlier draft under the same name stays; this draft keeps its copy under another name
			File.WriteAllText(Path.Combine(DataDir, "添付.txt"), "前の下書き");
			Form1 f1 = new Form1();
			// Form1 is shown with its sent tab selected before the draft is reopened from that
			// list.
			f1.Show();
			((TabControl)Get(f1, "tabControl1")).SelectedTab = (TabPage)Get(f1, "tabPage3");
			// Closing an unsent Form2 asks whether to save a draft. The timer answers Yes, so a
			// row with Text "未送信" is added.
			Compose(f1, "a@localhost;\r\n", "b@localhost;\r\n", "c@localhost;\r\n").Close();
			Assert.Equal("下書きを保存しますか？", said.Single());
			ListViewItem row = Sent(f1).Single();
			Assert.Equal("未送信", row.Text);

			row.Selected = true;
			// Double-clicking a draft row reopens it in Form2 and removes the row from the list.
			Call(f1, "listView2_DoubleClick");
			Form2 f2 = (Form2)Get(f1, "frm2");
			Assert.Empty(Sent(f1));
			// The body returns with a trailing "\r\n" that it did not have when composed.
			Assert.Equal(new[] { "a@localhost;\r\n", "b@localhost;\r\n", "c@localhost;\r\n", "見積りの件", "本文です。\r\n" },
				new[] { "textBox3", "textBox4", "textBox5", "textSubject", "textBody" }.Select(n => C(f2, n).Text));
			// The listed path points to a copy holding this draft's content, not the earlier file
			// of the same name.
			Assert.Equal("中身", File.ReadAllText((string)((ListBox)Get(f2, "listBox1")).Items.Cast<object>().Single()));
			// a double-click on the file lists with nothing selected removes nothing
			Call(f2, "listBox1_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
			Call(f2, "listBox2_DoubleClick");
			// listBox2 still holds its one name after the double-clicks.
			Assert.Single(((ListBox)Get(f2, "listBox2")).Items);
			f1.Dispose();
		}

		[Fact]
		public void ColourComboChangesTheHtmlSavedAndKeptInTheDraft()
		{
			Form1 f1 = new Form1();
			f1.送信sToolStripMenuItem_Click(f1, EventArgs.Empty);
			Form2 f2 = (Form2)Get(f1, "frm2");
			((ComboBox)Get(f2, "comboBox1")).SelectedItem = "Red";
			// button2 writes the HTML through a save dialog, which the timer answers with
			// work/saved.html.
			Call(f2, "button2_Click");
			Assert.Contains("bgcolor=\"Red\"", File.ReadAllText(Path.Combine(work, "saved.html")));
			// Closing prompts for the draft. The chosen colour must also reach the draft row's
			// HTML field, index 3.
			f2.Close();
			Assert.Equal("下書きを保存しますか？", said.Single());
			Assert.Contains("bgcolor=\"Red\"", Fields(Sent(f1).Single())[3]);
			f1.Dispose();
		}

		[Fact]
		public void ReplyFromForm6OpensForm2Quoted()
		{
			// Written straight into Maildir/new; a POP session then reads its UID, which Form6
			// needs in receiveData7.
			File.WriteAllText(Maildir + "/new/1.re.localhost", "From: yamada@localhost\r\nSubject: re\r\n\r\nline1\r\nline2\r\n");
			PopClient pop = new PopClient(new BasicPopLogon("vallerex", "vallerex-pass"), "localhost", 10110);
			Assert.True(pop.Connect());
			string uid = pop.MailDatas.Single().UID;
			pop.KeepAlive = false;
			pop.Close();
			Form1 f1 = new Form1();
			// Form6 is filled as a received mail would be: sender in 2, subject in 3, body in 4,
			// UID in 7.
			Form6 f6 = new Form6 { Owner = f1, receiveData2 = "yamada@localhost", receiveData3 = "打合せ", receiveData4 = "line1\r\nline2\r\n", receiveData5 = "", receiveData7 = uid };
			f6.Show();
			// Button3Click replies; the new Form2 is reached through Form1's frm2.
			Call(f6, "Button3Click");
			Form2 f2 = (Form2)Get(f1, "frm2");
			// The subject gets the prefix "RE:", each quoted line starts with a full-width '＞',
			// and the body ends with the account's signature.
			Assert.Equal("RE:打合せ", C(f2, "textSubject").Text);
			Assert.StartsWith("＞line1", C(f2, "textBody").Text);
			Assert.Contains("＞line2", C(f2, "textBody").Text);
			Assert.EndsWith("署名\r\n", C(f2, "textBody").Text);
			Assert.Equal("yamada@localhost", C(f2, "textBox3").Text);
			f1.Dispose();
		}
	}
}
