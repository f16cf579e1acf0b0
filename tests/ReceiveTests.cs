/*
 * Tests Form1's receive, stop, delete and refresh handlers, and saving attachments from Form1 and
 * Form6, against the local servers over both POP and IMAP. Put writes mails directly into the
 * Maildir, and Gone deletes them by encoded subject, to simulate removal on the server. A timer
 * answers the modal dialogs the handlers open. Message boxes are recorded in said and closed. Save
 * dialogs are filled through rename and confirmed by a click posted outside the tick. Start writes
 * one account's settings and opens a shown Form1; Dispose disposes the forms and removes the
 * settings and the save folder.
 */
using System;
using System.Collections.Generic;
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
	// Form1's receive, stop, delete, refresh and right-click save, and Form6's display and save, against the project's servers.
	[Collection("mailserver")]
	public class ReceiveTests : IDisposable
	{
		/// <summary>
		/// Latin1 turns JIS bytes into a string whose characters each write back as one byte.
		/// </summary>
		static readonly Encoding Jis = Encoding.GetEncoding("iso-2022-jp"), Latin1 = Encoding.GetEncoding("iso-8859-1");
		/// <summary>
		/// A unique folder per test instance receives every saved file.
		/// </summary>
		readonly string saveDir = Path.Combine(Path.GetTempPath(), "vallerex-save-" + Guid.NewGuid().ToString("N"));
		readonly Timer answer = new Timer { Interval = 100 };
		readonly List<string> said = new List<string>();
		/// <summary>
		/// Maps the name a dialog offers to the name typed in; returning null cancels that dialog.
		/// </summary>
		Func<string, string> rename = n => n;
		/// <summary>
		/// Set while a posted click is pending, so later ticks do not queue a second click on the
		/// same dialog.
		/// </summary>
		bool busy;

		public ReceiveTests()
		{
			EmptyMaildir();
			Directory.CreateDirectory(saveDir);
			// a save dialog is answered with its offered name (as rename gives it) in saveDir and its own OK button (cancel when rename gives null, or after
			// 20 message boxes); a message box is noted and closed
			answer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (f.GetType().Namespace == "vallerex") continue;
					// A form whose owner field holds a FileDialog is a save dialog; any other form
					// is treated as a message box.
					FileDialog d = f.GetType().GetField("owner", All)?.GetValue(f) as FileDialog;
					// Falls back to the form's title when it has no message text field.
					if (d == null) { said.Add((string)f.GetType().GetField("msgbox_text", All)?.GetValue(f) ?? f.Text); f.Close(); continue; }
					if (busy) continue;
					busy = true;
					// clicked outside the tick, so that a message box the click opens is answered by the next ticks
					f.BeginInvoke(new Action(() =>
					{
						// The offered name is read from the dialog itself, so each test sees
						// exactly what was offered.
						string name = rename(Path.GetFileName(d.FileName));
						if (name != null) ((Control)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(d)).Text = Path.Combine(saveDir, name);
						// After more than 20 message boxes, or when rename gives null, the dialog
						// is cancelled instead of confirmed, which also ends a loop of repeated
						// prompts.
						typeof(FileDialog).GetMethod(said.Count > 20 || name == null ? "OnClickCancelButton" : "OnClickOpenSaveButton", All).Invoke(d, new object[] { d, EventArgs.Empty });
						busy = false;
					}));
				}
			};
			answer.Start();
		}

		public void Dispose()
		{
			answer.Dispose();
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
			DeleteData("account_list.txt", "config_*.txt", "*Send.txt", "*Receive.txt");
			Directory.Delete(saveDir, true);
		}

		/// <summary>
		/// An encoded word in ISO-2022-JP base64, the form used for both From and Subject.
		/// </summary>
		static string Word(string s) => "=?ISO-2022-JP?B?" + Convert.ToBase64String(Jis.GetBytes(s)) + "?=";
		/// <summary>
		/// The local time string that Form1 shows for 09:30 UTC on that day; at UTC+9 it reads
		/// 18:30.
		/// </summary>
		static string Day(int d) => new DateTimeOffset(2026, 12, d, 9, 30, 0, TimeSpan.Zero).LocalDateTime.ToString("yyyy/MM/dd HH:mm");

		// a mail of 2026-12-<day> 09:30 UTC from 山田; a multipart one when it has files (contents "中身 <name>")
		static void Put(int day, string subject, params string[] files)
		{
			// The body is JIS bytes carried as Latin1 characters, so the Latin1 write below stores
			// those exact bytes.
			string text = "Content-Type: text/plain; charset=ISO-2022-JP\r\n\r\n" + Latin1.GetString(Jis.GetBytes("本文 " + subject)) + "\r\n";
			string m = $"Date: Mon, {day} Dec 2026 09:30:00 +0000\r\nFrom: {Word("山田")} <yamada@localhost>\r\nSubject: {Word(subject)}\r\nMIME-Version: 1.0\r\n";
			if (files.Length == 0) m += text;
			else
			{
				m += "Content-Type: multipart/mixed; boundary=\"b\"\r\n\r\n--b\r\n" + text;
				// Each file is the base64 of UTF-8 "中身 " plus its name. "中身 a.txt" is 6 + 1 + 5 =
				// 12 bytes, which Form6 shows as the size.
				foreach (string f in files)
					m += $"--b\r\nContent-Type: application/octet-stream\r\nContent-Disposition: attachment; filename=\"{f}\"\r\nContent-Transfer-Encoding: base64\r\n\r\n{Convert.ToBase64String(Encoding.UTF8.GetBytes("中身 " + f))}\r\n";
				m += "--b--\r\n";
			}
			File.WriteAllText(Maildir + "/new/" + Guid.NewGuid().ToString("N") + ".localhost", m, Latin1);
		}

		/// <summary>
		/// Simulates removal on the server by deleting every Maildir file in new or cur that
		/// contains the encoded subject.
		/// </summary>
		static void Gone(string subject)
		{
			foreach (string f in Directory.GetFiles(Maildir + "/new").Concat(Directory.GetFiles(Maildir + "/cur")))
				if (File.ReadAllText(f).Contains(Word(subject))) File.Delete(f);
		}

		/// <summary>
		/// Counts messages in both folders, since a read can move a file from new to cur.
		/// </summary>
		static int OnServer => Directory.GetFiles(Maildir + "/new").Length + Directory.GetFiles(Maildir + "/cur").Length;

		Form1 Start(string kind)
		{
			// Uses the same positional layout as the other tests, with no encryption and the port
			// chosen by kind.
			string[] config = { "localhost", kind, "none", kind == "pop" ? "10110" : "10143", "localhost", "none", "10025", "use",
				"vallerex", "vallerex-pass", "花子<vallerex@localhost>", "----------", "----------", "", "署名" };
			WriteSettings("account_list.txt", "受信" + kind + "&");
			WriteSettings("config_受信" + kind + ".txt", config);
			Form1 f1 = new Form1();
			f1.Show();
			return f1;
		}

		static ListView Rows(Form1 f1) => (ListView)Get(f1, "listView1");
		/// <summary>
		/// Joins the first four columns: time, sender, subject and file count.
		/// </summary>
		static string[] Shown(Form1 f1) => Rows(f1).Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text))).ToArray();
		static void Receive(Form1 f1) => Call(f1, "受信rToolStripMenuItem_Click");
		static void Select(Form1 f1, string subject) => Rows(f1).Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == subject).Selected = true;
		string Saved(string name) => File.ReadAllText(Path.Combine(saveDir, name));

		[Theory, InlineData("pop"), InlineData("imap")]
		public void ReceiveListsNewMailsNewestFirst(string kind)
		{
			Put(10, "会議のお知らせ");
			Form1 f1 = Start(kind);
			// The first receive lists one mail; the second adds only the two new ones.
			Receive(f1);
			Put(12, "添付あり", "a.txt", "b.txt");
			Put(11, "三通目");
			Receive(f1);
			// Rows are ordered by the mail's date, newest first, not by when they arrived. The
			// last column counts the attachments.
			Assert.Equal(new[] { Day(12) + "|山田 <yamada@localhost>|添付あり|2", Day(11) + "|山田 <yamada@localhost>|三通目|0", Day(10) + "|山田 <yamada@localhost>|会議のお知らせ|0" }, Shown(f1));
			// Column 4 holds a distinct non-empty UID for each mail.
			Assert.Equal(3, Rows(f1).Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text).Where(u => u != "").Distinct().Count());
			Assert.Empty(said);
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void ReceiveWithNoNewMailSaysSo(string kind)
		{
			Put(10, "一通");
			Form1 f1 = Start(kind);
			Receive(f1);
			// A receive with nothing new adds no row and shows exactly one message.
			Receive(f1);
			Assert.Single(Rows(f1).Items);
			Assert.Equal(new[] { "新着メールはありません" }, said);
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void PressingReceiveAgainStopsIt(string kind)
		{
			Put(10, "一"); Put(11, "二"); Put(12, "三");
			Form1 f1 = Start(kind);
			RichTextBox log = (RichTextBox)Get(f1, "richTextBox1");
			// Presses receive again, which by then reads as stop, as soon as the first body fetch
			// is logged. Only the first mail gets listed, the client field is cleared and the menu
			// text is restored.
			log.TextChanged += (s, e) => { if (log.Text.Contains(kind == "pop" ? "RETR" : "BODY.PEEK[]") && ((ToolStripMenuItem)Get(f1, "受信rToolStripMenuItem")).Text == "停止(&t)") Receive(f1); };
			Receive(f1);
			Assert.Single(Rows(f1).Items);
			Assert.Null(Get(f1, kind == "pop" ? "PopClient" : "ImapClient"));
			Assert.Equal("受信(&r)", ((ToolStripMenuItem)Get(f1, "受信rToolStripMenuItem")).Text);
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void DoubleClickShowsTheMailInForm6AndItsButtonSavesTheFiles(string kind)
		{
			Put(12, "添付あり", "a.txt", "b.txt");
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "添付あり");
			// Opens Form6 for the selected row.
			Call(f1, "listView1_DoubleClick_1");
			Form6 f6 = Application.OpenForms.OfType<Form6>().Single();
			// Trailing spaces are trimmed and blank lines collapsed before the texts are compared.
			// Each file line shows its 12-byte size.
			Assert.Equal(new[] { Day(12), "山田 <yamada@localhost>", "添付あり", "本文 添付あり", "a.txt   (12byte)\r\nb.txt   (12byte)\r\n" },
				Enumerable.Range(1, 5).Select(i => ((Control)Get(f6, "textBox" + i)).Text.TrimEnd(' ').Replace("\r\n\r\n", "\r\n")).ToArray());
			// Form6's Button1Click saves each file through its own dialog, answered with the
			// offered name in saveDir.
			Call(f6, "Button1Click");
			Assert.Equal("中身 a.txt", Saved("a.txt"));
			Assert.Equal("中身 b.txt", Saved("b.txt"));
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void RightClickSavesEachFileButOneWithAFolderInItsName(string kind)
		{
			// Names containing "../" or "..\" are refused with a message each, while the others
			// are saved.
			Put(12, "添付あり", "a.txt", "../up.txt", "..\\up.txt", "c.txt");
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "添付あり");
			Call(f1, "listView1_MouseClick_1", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
			Assert.Equal("中身 a.txt", Saved("a.txt"));
			Assert.Equal("中身 c.txt", Saved("c.txt"));
			Assert.Equal(new[] { "a.txt", "c.txt" }, Directory.GetFiles(saveDir).Select(Path.GetFileName).OrderBy(n => n));
			// One refusal per bad name, in the mail's file order.
			Assert.Equal(new[] { "../up.txt", "..\\up.txt" }.Select(n => "添付ファイル名に使用できない文字が含まれているため保存できません: " + n), said);
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void SavingUnderANewNameBesideAFileOfTheOldNameKeepsThatFile(string kind)
		{
			Put(12, "添付あり", "a.txt");
			File.WriteAllText(Path.Combine(saveDir, "a.txt"), "old");
			// Every offered name is typed back with a "new-" prefix.
			rename = n => "new-" + n;
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "添付あり");
			Call(f1, "listView1_MouseClick_1", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
			Assert.Equal("中身 a.txt", Saved("new-a.txt"));
			// The first copy is removed so the save through Form6 can be checked on its own; the
			// file already under the old name is never touched.
			File.Delete(Path.Combine(saveDir, "new-a.txt"));
			Call(f1, "listView1_DoubleClick_1");
			Call(Application.OpenForms.OfType<Form6>().Single(), "Button1Click");
			Assert.Equal("中身 a.txt", Saved("new-a.txt"));
			Assert.Equal("old", Saved("a.txt"));
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void EachSaveDialogOffersItsOwnFileAfterOneIsCancelled(string kind)
		{
			Put(12, "添付あり", "a.txt", "b.txt", "c.txt");
			List<string> offered = new List<string>();
			// The first dialog is cancelled and the rest are accepted. Each dialog must still
			// offer its own file.
			rename = n => { offered.Add(n); return offered.Count == 1 ? null : n; };
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "添付あり");
			Call(f1, "listView1_MouseClick_1", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
			Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, offered);
			Assert.Equal(new[] { "b.txt", "c.txt" }, Directory.GetFiles(saveDir).Select(Path.GetFileName).OrderBy(n => n));
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void AMailGoneFromTheServerIsNeitherReadNorSavedInsteadOfAnother(string kind)
		{
			Put(10, "残る", "b.txt");
			Put(12, "消える", "a.txt");
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "消える");
			Call(f1, "listView1_DoubleClick_1");
			Form6 f6 = Application.OpenForms.OfType<Form6>().Single();
			// The mail is removed while Form6 still shows it.
			Gone("消える");
			// Saving fails with a message, and Form6 drops its client.
			Call(f6, "Button1Click");
			Assert.Null(Get(f6, kind == "pop" ? "PopClient" : "ImapClient"));
			// Neither a second double-click nor a right-click opens another Form6 or saves
			// anything; each of the three tries shows the same message.
			Call(f1, "listView1_DoubleClick_1");
			Call(f1, "listView1_MouseClick_1", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
			Assert.Single(Application.OpenForms.OfType<Form6>());
			Assert.Empty(Directory.GetFiles(saveDir));
			Assert.Equal(Enumerable.Repeat("メールが見つかりませんでした。既に削除された可能性があります。", 3), said);
			Assert.Null(Get(f1, kind == "pop" ? "PopClient" : "ImapClient"));
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void AMailGoneWhileItsBodyIsFetchedLeavesNoConnectionBehind(string kind)
		{
			Put(12, "消える");
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "消える");
			RichTextBox log = (RichTextBox)Get(f1, "richTextBox1");
			log.Clear();
			// Removes the mail as soon as its body fetch is logged. No Form6 opens and Form1's
			// client is cleared.
			log.TextChanged += (s, e) => { if (log.Text.Contains(kind == "pop" ? "RETR" : "BODY.PEEK[]")) Gone("消える"); };
			Call(f1, "listView1_DoubleClick_1");
			Assert.Empty(Application.OpenForms.OfType<Form6>());
			Assert.Null(Get(f1, kind == "pop" ? "PopClient" : "ImapClient"));
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void DeleteRemovesTheMailFromServerAndList(string kind)
		{
			Put(10, "残す");
			Put(11, "消す");
			Form1 f1 = Start(kind);
			Receive(f1);
			Select(f1, "消す");
			// The mail is removed from the server and its row from the list, with no message.
			Call(f1, "削除dToolStripMenuItem_Click");
			Assert.Equal(new[] { "残す" }, Rows(f1).Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
			Assert.Equal(1, OnServer);
			Assert.Empty(said);
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void DeleteOfAMailAlreadyGoneDropsTheRowAndSaysSo(string kind)
		{
			Put(11, "消す");
			Form1 f1 = Start(kind);
			Receive(f1);
			Gone("消す");
			Select(f1, "消す");
			// When the mail is already gone, the row is still dropped and one message is shown.
			Call(f1, "削除dToolStripMenuItem_Click");
			Assert.Empty(Rows(f1).Items);
			Assert.Equal(new[] { "メールが見つかりませんでした。既に削除された可能性があります。" }, said);
		}

		[Theory, InlineData("pop"), InlineData("imap")]
		public void RefreshDropsRowsWhoseMailIsGone(string kind)
		{
			Put(10, "古い"); Put(11, "残る"); Put(12, "新しい");
			Form1 f1 = Start(kind);
			Receive(f1);
			Gone("古い"); Gone("新しい");
			// Refresh keeps only the rows whose mail is still on the server.
			Call(f1, "履歴の更新mToolStripMenuItem_Click");
			Assert.Equal(new[] { "残る" }, Rows(f1).Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
		}
	}
}
