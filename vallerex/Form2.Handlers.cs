/*
 * Compose-window handlers that send a plain-text body plus an HTML part over SMTP and scan each
 * added attachment against keyword and extension lists. Sending copies the attachments into a
 * per-send folder under local app data. Sending or closing with changes each hand the owner Form1
 * the same ten-slot string record through ReceiveData2. listBox1 holds full attachment paths and
 * listBox2 their bare names, kept in step by index. Adding an attachment unpacks zip files, nested
 * ones included, into an Extract folder, runs xdoc2txt through the command shell on each file and
 * reports which words appear. Comma-separated text in textBox2 and textBox7 is split on every edit
 * into searchword/cnt and searchwcard/wcnt, which the attachment check reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net.Mail;
using DRADETEC;
using DRADETEC.Writer;
using DRADETEC.Reader;
using DRADETEC.Net;
using System.Security;
using System.Diagnostics;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.VisualBasic;
using System.Web;
using File = System.IO.File;

namespace vallerex
{
    /// <summary>
    /// メール編集機能
    /// </summary>
    public partial class Form2 : Form
    {

        /// <summary>
        /// Extra MIME part carrying the HTML body: the text goes into a wrapped TextPart with
        /// US-ASCII charset and Base64 transfer encoding, and a text/html Shift-JIS Content-Type
        /// header is appended to that part's headers.
        /// </summary>
        public class HtmlPart : IPart
        {

            /// <summary>
            /// Holds the encoded body; both the stream and the base headers come from here.
            /// </summary>
            private TextPart _TextPart;


            public HtmlPart(string Text)
            {

                _TextPart = new TextPart(Text, Charsets.US_ASCII, ContentTransferEncodings.Base64);

            }



            /// <summary>
            /// The body bytes are whatever the wrapped TextPart produces, so the Base64 encoding
            /// chosen in the constructor applies.
            /// </summary>
            public System.IO.Stream GetBodyStream()
            {

                return _TextPart.GetBodyStream();

            }



            /// <summary>
            /// Each get builds a fresh collection, so adding Content-Type here leaves the wrapped
            /// part's own header list unchanged and repeated reads do not pile up headers.
            /// </summary>
            public DRADETEC.Writer.Header.HeaderCollection Headers
            {

                get
                {

                    DRADETEC.Writer.Header.HeaderCollection h = new DRADETEC.Writer.Header.HeaderCollection();

                    foreach (DRADETEC.Writer.Header.HeaderString s in _TextPart.Headers)
                    {

                        h.Add(s.Name, s.Data);

                    }

                    // Appended after the copied headers, so it comes last in the returned
                    // collection.
                    h.Add("Content-Type", "text/html; charset=Shift-JIS");



                    return h;

                }

            }

        }


        /// <summary>
        /// smtp サーバとの通信データを受取った時の処理
        /// </summary>
		private void smtp_MessageReceive(object sender, MessageArgs e)
        {
            // Server replies are logged in blue and sent commands in red. Focus and Refresh make
            // the log repaint while the synchronous Send call holds the UI thread.
            richTextBox1.SelectionColor = System.Drawing.Color.Blue;
            richTextBox1.AppendText(e.Message);
            richTextBox1.Focus();
            richTextBox1.Refresh();
        }
        /// <summary>
        /// smtp サーバとの通信データを送信した時の処理
        /// </summary>
		private void smtp_MessageSend(object sender, MessageArgs e)
        {
            richTextBox1.SelectionColor = System.Drawing.Color.Red;
            richTextBox1.AppendText(e.Message);
            richTextBox1.Focus();
            richTextBox1.Refresh();
        }

        /// <summary>
        /// 暗黙的なセキュアソケットレイヤの確認処理
        /// </summary>
        private void smtp_CertificateValidation(object sender, CertificateValidationArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// 送信処理
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // A new client is built per click from the form's server and port fields, and the
            // three handlers are attached before any traffic.
            SMTP smtp = new SMTP(smtpServer, smtpPort);
            smtp.MessageReceive += new MessageReceiveHandler(smtp_MessageReceive);
            smtp.MessageSend += new MessageSendHandler(smtp_MessageSend);
            smtp.CertificateValidation += new CertificateValidationHandler(smtp_CertificateValidation);
            if (use_ssl)
                smtp.AuthenticationProtocol = AuthenticationProtocols.SSL;
            // When both flags are set, TLS wins because it is assigned last.
            if (use_tls)
                smtp.AuthenticationProtocol = AuthenticationProtocols.TLS;
            // User id and password are set only when authentication is enabled; otherwise the
            // client gets no credentials.
            if (use_certification)
            {
                smtp.UserId = ID;
                smtp.Password = pass;
            }
            MailWriter mail = new MailWriter();
            mail.From = txSender.Text;
            mail.To = textBox3.Text;
            mail.Cc = textBox4.Text;
            mail.Bcc = textBox5.Text;
            mail.Subject = textSubject.Text;
            mail.Text = textBody.Text;
            // The HTML body is read from the live browser DOM, not from a saved string. It is also
            // kept in html_mailBody so the sent record stores the same markup.
            html_mailBody = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
            mail.Parts.Add(new HtmlPart(html_mailBody));
            // Items in listBox1 are full paths, so each one is attached straight from disk.
            foreach (object o in listBox1.Items)
                mail.Files.Add(o.ToString());
            // On failure the form stays open with its contents and no record reaches the owner.
            if (!smtp.Send(mail))
            {
                MessageBox.Show("送信に失敗しました。\r\n" + smtp.ErrorMessage);
                return;
            }
            // Set before Close so the FormClosing handler skips the draft prompt.
            send_flg = true;

            // 添付ファイルの控え（送信済みの行を削除すると消えるフォルダ）
            string sentDate = System.DateTime.Now.ToString();
            // The folder name combines the selected setting and the send time, with slashes and
            // colons turned into underscores because Windows paths cannot contain them.
            string folder = Application.LocalUserAppDataPath + "\\" + selected_setting + "_mail_data\\" + sentDate.Replace("/", "_").Replace(":", "_");
            string file_head = "";
            // CreateDirectory sits inside the loop, so the folder exists only when there is at
            // least one attachment; repeat calls do nothing once it exists.
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                Directory.CreateDirectory(folder);
                // Copies overwrite and are named from listBox2 at the same index, which depends on
                // the two lists staying aligned.
                File.Copy(listBox1.Items[i].ToString(), folder + "\\" + listBox2.Items[i], true);
                // Names are joined with a trailing semicolon each, e.g. "a.txt;b.pdf;".
                file_head += listBox2.Items[i] + ";";
            }
            // Record layout shared with the draft path: 0 body line count plus one, 1 send time, 2
            // To, 3 subject, 4 plain body, 5 HTML, 6 attachment names, 7 empty, 8 Cc, 9 Bcc.
            string[] recv_data = new string[10];
            recv_data[0] = (textBody.Lines.Count() + 1).ToString();
            recv_data[1] = sentDate;
            recv_data[2] = textBox3.Text;
            recv_data[3] = textSubject.Text;
            recv_data[4] = textBody.Text;
            recv_data[5] = html_mailBody;
            recv_data[6] = file_head;
            recv_data[7] = "";
            recv_data[8] = textBox4.Text;
            recv_data[9] = textBox5.Text;
            ((Form1)Owner).ReceiveData2 = recv_data;
            // Closing raises FormClosing, which returns at once because send_flg is set.
            Close();
        }

        /// <summary>
        /// 添付ファイル追加処理
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Every notice from this check is collected here and shown in a single message box at
            // the end.
            string msg = "";
            string path = Application.LocalUserAppDataPath;

            // Caps the attachment list at fifty entries before the dialog opens.
            if (listBox1.Items.Count >= 50)
            {
                MessageBox.Show("一度に添付するファイルは、５０個までにして下さい。");
                return;
            }
            OpenFileDialog fileOpenDlg = new OpenFileDialog();

            fileOpenDlg.ShowHelp = true;
            fileOpenDlg.FileName = "";
            fileOpenDlg.InitialDirectory = "";
            fileOpenDlg.Filter = "All Files(*.*)|*.*";
            fileOpenDlg.FilterIndex = 2;
            fileOpenDlg.Title = "Open File..";
            fileOpenDlg.RestoreDirectory = true;
            fileOpenDlg.CheckFileExists = true;
            fileOpenDlg.CheckPathExists = true;
            bool find_zip_flg = false;
            string extension="";
            // If the dialog is cancelled, extension stays empty and find_zip_flg false, so the
            // extraction branch below is skipped.
            if (fileOpenDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Both lists grow together, so the new file is always the last index in each.
                listBox1.Items.Add(fileOpenDlg.FileName);
                listBox2.Items.Add(Path.GetFileName(fileOpenDlg.FileName));
                string pathname = fileOpenDlg.FileName;
                string ext = "zip";
                extension = Path.GetExtension(pathname);
                string dotExt = "";
                // Each configured extension gets a dot and is compared case-insensitively, so
                // "pdf" in textBox7 matches "report.PDF".
                for (int i = 0; i < wcnt; i++)
                {
                    dotExt = "." + searchwcard[i];
                    if (extension.ToUpperInvariant() == dotExt.ToUpperInvariant())
                    {
                        msg += "検索拡張子のファイルが添付されました。";
                        msg += "\r\n";
                    }
                }
                dotExt = "." + ext;
                if (extension.ToUpperInvariant() == dotExt.ToUpperInvariant())
                {
                    // The file just added is the last list entry.
                    string zipPath = listBox1.Items[listBox1.Items.Count - 1].ToString();
                    FileStream fsw = new FileStream(zipPath, FileMode.Open, FileAccess.Read);
                    ZipFile zipFile = new ZipFile(fsw);
                    foreach (ZipEntry ze in zipFile)
                    {
                        if (ze.IsFile)
                        {
                            string ext1 = Path.GetExtension(ze.Name);
                            for (int i = 0; i < wcnt; i++)
                            {
                                string dotExt1 = "." + searchwcard[i];
                                dotExt1 = ".zip";
                                if (ext1.ToUpperInvariant() == dotExt1.ToUpperInvariant())
                                {
                                    find_zip_flg = true;
                                }
                            }
                        }
                    }

                    // The zip reader is closed before its stream.
                    zipFile.Close();
                    fsw.Close();
                }
            }
            // Entered for an exact lower-case ".zip" extension or when find_zip_flg was set during
            // the entry scan.
            if (find_zip_flg || extension == ".zip")
            {
                // Both this and newPath resolve to the same Extract folder under local app data,
                // so the first archive and every nested one unpack into one tree.
                string appFolderPath = Application.LocalUserAppDataPath;
                string password = "";
                string expansion = appFolderPath+"\\Extract";

                int zipcnt = 0;
                int last;
                last = listBox1.Items.Count - 1;

                string zip1 = listBox1.Items[last].ToString();

                string newPath = path + "\\Extract";

                string ext_p = Path.GetExtension(zip1);
                FastZip fz;
                if (ext_p == ".zip")
                {
                    // Entry names without the UTF-8 flag are read with legacy code page 932.
                    fz = new FastZip { LegacyCodePage = 932 };
                    string message = Path.GetFileName((string)listBox1.Items[last]) + "は圧縮ファイルです。パスワードが設定されている場合は入力して下さい。";
                    // InputBox returns an empty string for both an empty entry and Cancel; either
                    // one means extracting with no password.
                    password = Microsoft.VisualBasic.Interaction.InputBox(message, "確認", "");
                    if (password == "")
                    {
                        fz.Password = null;
                    }
                    else
                    {
                        fz.Password = password;
                    }
                    // A failed extraction, for example from a wrong password, is only noted in the
                    // summary and processing goes on.
                    try
                    {
                        fz.ExtractZip((string)listBox1.Items[last], newPath, "");
                    }
                    catch
                    {
                        msg += Path.GetFileName((string)listBox1.Items[last]) + "の内容確認に失敗しました。パスワードが正しくない可能性があります。";
                        msg += "\r\n";
                    }
                }
                // Each pass lists every file under Extract, counts the zips, extracts each one in
                // place and deletes it. The loop ends when a pass starts with no zips. For a.zip
                // holding b.zip: pass one unpacks a.zip, pass two unpacks b.zip, pass three finds
                // none and stops.
                do
                {

                    listBox3.Items.Clear();
                    string[] files = Directory.GetFiles(expansion, "*", System.IO.SearchOption.AllDirectories);
                    zipcnt = 0;
                    //ListBoxに入れる
                    listBox3.Items.AddRange(files);

                    if (listBox3.Items.Count > 0)
                    {
                        for (int i = 0; i < listBox3.Items.Count; i++)
                        {
                            string ext_p2 = Path.GetExtension(listBox3.Items[i].ToString());
                            if (ext_p2 == ".zip")
                            {
                                zipcnt++;
                            }
                        }
                    }

                    if (listBox3.Items.Count > 0)
                    {
                        for (int i = 0; i < listBox3.Items.Count; i++)
                        {

                            string ext_p2 = Path.GetExtension(listBox3.Items[i].ToString());
                            if (ext_p2 == ".zip")
                            {
                                fz = new FastZip { LegacyCodePage = 932 };
                                string message = Path.GetFileName((string)listBox3.Items[i]) + "は圧縮ファイルです。パスワードが設定されている場合は入力して下さい。";
                                password = Microsoft.VisualBasic.Interaction.InputBox(message, "確認", "");
                                if (password == "")
                                {
                                    fz.Password = null;
                                }
                                else
                                {
                                    fz.Password = password;
                                }
                                try
                                {
                                    fz.ExtractZip(listBox3.Items[i].ToString(), expansion, "");
                                }
                                catch
                                {
                                    msg += Path.GetFileName((string)listBox3.Items[i]) + "の内容確認に失敗しました。パスワードが正しくない可能性があります。";
                                    msg += "\r\n";
                                }
                                // The archive is deleted even after a failed extraction, so an
                                // archive that cannot be opened is not found again on the next
                                // pass.
                                File.Delete(listBox3.Items[i].ToString());
                            }
                        }
                    }
                }
                while (zipcnt > 0);

                // Final listing after all nesting is unpacked; these are the files scanned for
                // keywords.
                listBox3.Items.Clear();
                string[] files2 = Directory.GetFiles(expansion, "*", System.IO.SearchOption.AllDirectories);
                //ListBoxに入れる
                listBox3.Items.AddRange(files2);

                // One flag per search word, sized from cnt as set by the textBox2 parser.
                bool[] find_flg = new bool[cnt];
                bool find_z;
                string msg2;
                
                if (listBox3.Items.Count > 0)
                {
                    for (int i = 0; i < listBox3.Items.Count; i++)
                    {
                        // This extension match is case-sensitive, unlike the one done on the
                        // picked file.
                        string ext_p2 = Path.GetExtension(listBox3.Items[i].ToString());
                        for (int i2 = 0; i2 < wcnt; i2++)
                        {
                            if (ext_p2 == "." + searchwcard[i2])
                            {
                                msg += "添付ファイルに包含された" + Path.GetFileName((string)listBox3.Items[i]) + "は、検索対象拡張子のファイルです。";
                                msg += "\r\n";
                            }
                        }
                        
                        // Flags and the per-file message are reset so results from one file do not
                        // carry into the next.
                        for(int i3=0;i3<cnt;i3++)
                            find_flg[i3]=false;
                        
                        find_z = false;
                        msg2 = "";
                        
                        textBox1.Text = "";
                        // Runs the ComSpec shell with /c xdoc2txt -i on the file, quoting the path
                        // so spaces survive, and captures its standard output as the file's text.
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = System.Environment.GetEnvironmentVariable("ComSpec");
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.RedirectStandardOutput = true;
                        p.StartInfo.RedirectStandardInput = false;
                        p.StartInfo.CreateNoWindow = true;
                        string extractedFile = (string)listBox3.Items[i];
                        string arguments = "/c xdoc2txt -i \"" + extractedFile + "\"";
                        p.StartInfo.Arguments = arguments;
                        // Output is read to the end before WaitForExit, which keeps the child from
                        // stalling on a full output pipe.
                        p.Start();
                        //リダイレクトした出力を読み取り、テキストボックスに表示する
                        string results = p.StandardOutput.ReadToEnd();
                        //プロセスが終了するまで待機する
                        p.WaitForExit();

                        p.Close();
                        textBox1.Text = results;
                        // Each word is searched twice, width-insensitive by culture and
                        // case-insensitive ordinal, and a hit in either marks it. So full-width
                        // "ＡＢＣ" matches a word "ABC" through the first search and "abc" matches it
                        // through the second.
                        for(int i3=0;i3<cnt;i3++)
                        {
                            int index;
                            CompareInfo compare1 = CultureInfo.CurrentCulture.CompareInfo;
                            index = compare1.IndexOf(textBox1.Text,searchword[i3], CompareOptions.IgnoreWidth);
                            if (index >= 0)
                            {
                                find_z = true;
                                find_flg[i3] = true;
                            }
                            CompareInfo compare2 = CultureInfo.CurrentCulture.CompareInfo;
                            index = compare2.IndexOf(textBox1.Text, searchword[i3], CompareOptions.OrdinalIgnoreCase);
                            if (index >= 0)
                            {
                                find_z = true;
                                find_flg[i3] = true;
                            }
                        }
                        // Found words are listed in searchword order, e.g. 「A」「B」, inside one line
                        // for the file.
                        if (find_z)
                        {
                            msg2 = Path.GetFileName((string)listBox3.Items[i])+"中には、検索ワード";
                        
                                for (int i4 = 0; i4 < cnt; i4++)
                                {
                                    if (find_flg[i4])
                                    {
                                        msg2 += "「" +searchword[i4]+ "」";
                                    }

                                }
                            msg2 += "が含まれます。";
                            msg += msg2;
                            msg += "\r\n";
                        }
                    }
                }
            }
            // Extracted files are deleted after scanning. listBox3 is not cleared first, so
            // without a zip it still holds paths from an earlier call, whose deletion does not
            // throw for missing files.
            for (int i = 0; i < listBox3.Items.Count; i++)
            {
                File.Delete(listBox3.Items[i].ToString());


            }
            // Nothing is shown when no file matched and nothing failed.
            if (msg.Length > 0)
            {
                MessageBox.Show(msg);
            }
        }
        /// <summary>
        /// 添付リスト削除処理
        /// </summary>
        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Removing by the same index from both lists keeps paths and names aligned.
            if (listBox1.Items.Count > 0 && listBox1.SelectedIndex >= 0)
            {
                int selected = listBox1.SelectedIndex;
                listBox1.Items.RemoveAt(selected);
                listBox2.Items.RemoveAt(selected);
            }
        }

        private void listBox2_DoubleClick(object sender, EventArgs e)
        {
            if (listBox2.Items.Count > 0 && listBox2.SelectedIndex >= 0)
            {
                // listBox1 is trimmed first, while listBox2's selected index still points at the
                // chosen row.
                listBox1.Items.RemoveAt(listBox2.SelectedIndex);
                listBox2.Items.RemoveAt(listBox2.SelectedIndex);
            }
        }
        /// <summary>
        /// 登録済みアドレスからの選択時処理
        /// </summary>
        private void textToAddressCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Radio 1 replaces the To field. Radio 2 adds to Cc in textBox4 and radio 3 adds to
            // Bcc in textBox5, each as "address;" plus a line break.
            if (radioButton1.Checked)
            {
                textBox3.Text = "";
                // string.Concat turns a null selection into an empty string, so To is cleared in
                // that case.
                textBox3.Text= string.Concat(textToAddressCombo.SelectedItem);
                textBox3.Refresh();
            }
            if (radioButton3.Checked)
            {
                bool add_flg = false;
                // The duplicate test is a substring match on each line: "a@x" counts as present if
                // a line holds "ba@x". An empty selection matches every line, so nothing is
                // appended.
                for (int i = 0; i < textBox5.Lines.Count(); i++)
                {
                    string selected = string.Concat(textToAddressCombo.SelectedItem);
                    string line = textBox5.Lines[i];
                    
                    int index = line.IndexOf(selected);
                    if (index >= 0)
                    {
                        add_flg = true;
                    }

                }
                if (!add_flg)
                {
                    textBox5.AppendText(textToAddressCombo.SelectedItem + ";\r\n");
                    textBox5.Refresh();
                }
            }
            if (radioButton2.Checked)
            {
                bool add_flg = false;
                for (int i = 0; i < textBox4.Lines.Count(); i++)
                {
                    string selected = string.Concat(textToAddressCombo.SelectedItem);
                    string line = textBox4.Lines[i];

                    int index = line.IndexOf(selected);
                    if (index >= 0)
                    {
                        add_flg = true;
                    }

                }
                if (!add_flg)
                {
                    textBox4.AppendText(textToAddressCombo.SelectedItem + ";\r\n");
                    textBox4.Refresh();
                }
            }
        }

        /// <summary>
        /// The three radio handlers uncheck the other two by hand, so at most one is checked
        /// whatever containers they sit in.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                radioButton2.Checked = false;
                radioButton3.Checked = false;
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                radioButton1.Checked = false;
                radioButton3.Checked = false;
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked)
            {
                radioButton1.Checked = false;
                radioButton2.Checked = false;
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Skipped entirely after a successful send. The close itself is never cancelled; the
        /// prompt only decides whether a draft record goes to the owner.
        /// </summary>
        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(!send_flg)
            {
            html_mailBody = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;

            // Asks only when To or subject has text, the HTML differs from save_html, the plain
            // body differs from initial_body, or attachments exist. Both baselines are captured in
            // Form2_Shown. The default button is No.
            if (textBox3.Text.Length > 0 || textSubject.Text.Length >0 || html_mailBody != save_html  || initial_body!=textBody.Text || listBox2.Items.Count>0)
            {
                DialogResult btn = MessageBox.Show("下書きを保存しますか？", "確認",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button2);

                //何が選択されたか調べる
                if (btn == DialogResult.No)
                {
                    //「いいえ」が選択された時
                    return;
                }
            }
            else
            {
                    return;
            }
            // Draft attachments are copied into the root of local app data. When a name is taken,
            // a counter prefix from 1 to 999 is tried, e.g. "a.txt" then "1a.txt". copied_flg
            // stops further copies, though the loop runs all 1000 rounds. A file with every
            // candidate name taken is neither copied nor listed.
            string appFolderPath = Application.LocalUserAppDataPath;
            string file_head = "";
            if (listBox1.Items.Count != 0)
            {
                for (int i = 0; i < listBox1.Items.Count; i++)
                {
                    bool copied_flg = false;
                    for (int i3 = 0; i3 < 1000; i3++)
                    {
                        if (copied_flg == false)
                        {
                            string sourcefile = listBox1.Items[i].ToString();
                            string destfile = appFolderPath + "\\" + listBox2.Items[i];
                            if (i3 > 0)
                                destfile = appFolderPath + "\\" + i3 + listBox2.Items[i];
                            if (!File.Exists(destfile))
                            {
                                File.Copy(sourcefile, destfile);
                                copied_flg = true;
                                file_head += Path.GetFileName(destfile) + ";";
                            }
                        }
                    }
                }
            }

            string[] recv_data = new string[10];
            Form1 owner = (Form1)this.Owner;
            int bodyCnt;
            bodyCnt = textBody.Lines.Count();
            // The count includes every line, blank ones too, though the stored body below drops
            // blank lines.
            recv_data[0] = (bodyCnt+1).ToString();
            
            // A fixed marker in place of a send time identifies the record as an unsent draft.
            recv_data[1] = "未送信";
            recv_data[2] = textBox3.Text;
            recv_data[3] = textSubject.Text;
            // Slot 4 starts null and each non-empty line is appended with CRLF, so blank lines are
            // dropped; if every line is blank it stays null.
            for (int i = 0; i < bodyCnt; i++)
            {
                if (textBody.Lines[i] != "")
                {
                    recv_data[4] += textBody.Lines[i] + "\r\n";
                }
            }
            recv_data[5] = html_mailBody;
            recv_data[6] = file_head;
            recv_data[7] = "";
            recv_data[8] = textBox4.Text;
            recv_data[9] = textBox5.Text;
            owner.ReceiveData2 = recv_data;
            // Brings the owner forward after handing over the draft.
            owner.Activate();

            }
        }

        /// <summary>
        /// 検索用キーワードをカンマ区切りで分割する
        /// </summary>
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // The first pass counts ASCII and full-width commas, plus one more if the text does
            // not end with a comma. The second pass stores only non-empty pieces, packed from
            // index zero. cnt is then reset to the non-null count. "a,,b" gives three slots, words
            // a and b, and cnt 2. Empty text sets cnt to 0 and leaves the old array in place.
            cnt = 0;
            if (textBox2.Text != "")
            {
                string provArea = "";
                string addrChar = "";
                for (int i = 0; i < textBox2.Text.Length; i++)
                {
                    addrChar = "";

                    // 抽出文字
                    if (i < textBox2.Text.Length)
                    {
                        addrChar = "";
                        addrChar = textBox2.Text.Substring(i, 1);
                    }
                    if (addrChar == "," || addrChar == "，")
                    {
                        cnt++;
                    }
                }
                if (textBox2.Text.Substring(textBox2.Text.Length - 1) != "," && textBox2.Text.Substring(textBox2.Text.Length - 1) != "，") cnt++;
                searchword = new string[cnt];
                for (int i = 0, j = 0; i <= textBox2.Text.Length; i++)
                {

                    // 抽出文字
                    if (i < textBox2.Text.Length)
                    {
                        addrChar = "";
                        addrChar = textBox2.Text.Substring(i, 1);
                    }

                    // 文字の区切れ目
                    if (addrChar == "," || addrChar == "，" || i == textBox2.Text.Length)
                    {

                        // 分割一時文字が初期化されているか
                        if (provArea != "")
                        {

                            if( provArea !="")
                            {

                                searchword[j] = provArea;
                                provArea = "";

                                // 次の文字へ
                                j++;

                            }
                        }
                    }
                    // 分割する場合はスルー
                    else
                    {

                        // 分割文字
                        provArea = provArea + addrChar;
                    }
                }
                cnt = searchword.Count(w => w != null);
            }
        }

        private void textBox7_TextChanged(object sender, EventArgs e)
        {
            // Splits textBox7 into searchwcard the same way as the word list. wcnt keeps the slot
            // count from the first pass and is not recomputed afterwards.
            wcnt = 0;
            if (textBox7.Text != "")
            {
                string provArea = "";
                string addrChar = "";
                for (int i = 0; i < textBox7.Text.Length; i++)
                {
                    addrChar = "";

                    // 抽出文字
                    if (i < textBox7.Text.Length)
                    {
                        addrChar = "";
                        addrChar = textBox7.Text.Substring(i, 1);
                    }
                    if (addrChar == "," || addrChar == "，")
                    {
                        wcnt++;
                    }
                }
                if (textBox7.Text.Substring(textBox7.Text.Length - 1) != "," && textBox7.Text.Substring(textBox7.Text.Length - 1) != "，") wcnt++;
                searchwcard = new string[wcnt];
                for (int i = 0, j = 0; i <= textBox7.Text.Length; i++)
                {

                    // 抽出文字
                    if (i < textBox7.Text.Length)
                    {
                        addrChar = "";
                        addrChar = textBox7.Text.Substring(i, 1);
                    }

                    // 文字の区切れ目
                    if (addrChar == "," || addrChar == "，" || i == textBox7.Text.Length)
                    {

                        // 分割一時文字が初期化されているか
                        if (provArea != "")
                        {

                            searchwcard[j] = provArea;
                            provArea = "";

                            // 次の文字へ
                            j++;

                        }
                    }
                    // 分割する場合はスルー
                    else
                    {

                        // 分割文字
                        provArea = provArea + addrChar;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current DOM markup as Shift-JIS, overwriting any existing file.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                html_mailBody = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
                
                StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false, System.Text.Encoding.GetEncoding("shift_jis"));
                
                sw.Write(html_mailBody);
                
                sw.Close();
            }
        }

        /// <summary>
        /// Re-sets the document from its live DOM and copies that markup to textBox9, ignoring any
        /// failure, e.g. when no document is loaded. The copy is then preferred over DocumentText
        /// as the source, and textBox9 is cleared.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string htmldoc = "";
            try
            {
                webBrowser1.DocumentText = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
                textBox9.Text = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
            }
            catch
            {
            }
            string combostr = "";
            combostr = comboBox1.SelectedItem.ToString();
            string tagStr = "";

            htmldoc = webBrowser1.DocumentText;
            
            if(textBox9.Text.Length>0)htmldoc=textBox9.Text;
            textBox9.Text = "";
            CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
            // Only the first bgcolor= in the document, found case-insensitively, is edited.
            int index = ci.IndexOf(htmldoc, "bgcolor=", CompareOptions.OrdinalIgnoreCase);
            if (index >= 0)
            {
                string bgstr = "";
                string bgstr2 = "";
                bool quoted_flg = false;
                // For a quoted value such as bgcolor="#ffffff", the kept prefix ends after the
                // opening quote. The old value runs to the next quote and the chosen colour
                // replaces it.
                if (htmldoc.Substring(index + 8, 1) == "\"")
                {
                    bgstr = htmldoc.Substring(0, index + 9);
                    bgstr2 = htmldoc.Substring(index + 9);
                    quoted_flg = true;
                }
                else
                {
                    bgstr = htmldoc.Substring(0, index + 8);
                    bgstr2 = htmldoc.Substring(index + 8);
                }
                string bgstr3 = "";
                if (quoted_flg)
                {
                    int idx = ci.IndexOf(bgstr2, "\"", CompareOptions.OrdinalIgnoreCase);
                    if (idx >= 0)
                    {
                        bgstr3 = bgstr2.Substring(idx);
                        tagStr = bgstr2.Substring(0, idx);
                    }
                    htmldoc = bgstr + combostr + bgstr3;
                }
                else
                {
                    // For an unquoted value, the old value runs up to the next "text", and the
                    // colour is written with quotes plus a space. bgcolor=#fff text=... becomes
                    // bgcolor="red" text=..., with tagStr "#fff " keeping its trailing space.
                    int idx = ci.IndexOf(bgstr2, "text", CompareOptions.OrdinalIgnoreCase);
                    if (idx >= 0)
                    {
                        bgstr3 = bgstr2.Substring(idx);
                        tagStr = bgstr2.Substring(0, idx);
                    }
                    htmldoc = bgstr + "\"" + combostr + "\" " + bgstr3;
                }
            }
            // The page is reloaded only when an old value was found and differs from the choice,
            // so picking the current quoted colour changes nothing.
            if (tagStr != combostr && tagStr != "")webBrowser1.DocumentText = htmldoc;
        }

        /// <summary>
        /// Same splice as the background handler, but on text=; an unquoted value runs up to the
        /// next "vLink".
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            string htmldoc = "";
            try
            {
                webBrowser1.DocumentText = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
                textBox9.Text = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
            }
            catch
            {
            }
            string combostr = "";
            combostr = comboBox2.SelectedItem.ToString();
            string tagStr = "";

            htmldoc = webBrowser1.DocumentText;
            
            if(textBox9.Text.Length>0)htmldoc=textBox9.Text;
            textBox9.Text = "";
            CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
            int index = ci.IndexOf(htmldoc, "text=", CompareOptions.OrdinalIgnoreCase);
            if (index >= 0)
            {
                string bgstr = "";
                string bgstr2 = "";
                bool quoted_flg = false;
                if (htmldoc.Substring(index + 5, 1) == "\"")
                {
                    bgstr = htmldoc.Substring(0, index + 6);
                    bgstr2 = htmldoc.Substring(index + 6);
                    quoted_flg = true;
                }
                else
                {
                    bgstr = htmldoc.Substring(0, index + 5);
                    bgstr2 = htmldoc.Substring(index + 5);
                }
                string bgstr3 = "";
                
                if (quoted_flg)
                {
                    int idx = ci.IndexOf(bgstr2, "\"", CompareOptions.OrdinalIgnoreCase);
                    if (idx >= 0)
                    {
                        bgstr3 = bgstr2.Substring(idx);
                        tagStr = bgstr2.Substring(0, idx);
                    }
                    htmldoc = bgstr + combostr + bgstr3;
                }
                else
                {
                    int idx = ci.IndexOf(bgstr2, "vLink", CompareOptions.OrdinalIgnoreCase);
                    if (idx >= 0)
                    {
                        bgstr3 = bgstr2.Substring(idx);
                        tagStr = bgstr2.Substring(0, idx);
                    }
                    htmldoc = bgstr + "\"" + combostr + "\" " + bgstr3;
                }
            }
            if (tagStr != combostr && tagStr != "") webBrowser1.DocumentText = htmldoc;
        }

        /// <summary>
        /// Captures the baselines FormClosing compares against. save_html is taken only when the
        /// browser already has a document; otherwise it keeps its earlier value.
        /// </summary>
        private void Form2_Shown(object sender, EventArgs e)
        {
            initial_body = textBody.Text;
            if (webBrowser1.DocumentText.Length > 0)
            {
                save_html = webBrowser1.Document.GetElementsByTagName("HTML")[0].OuterHtml;
            }
        }

    }
}
