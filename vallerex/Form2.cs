/*
 * A Windows Forms mail composer that pre-fills its fields from encrypted per-user files and from
 * data handed in by a caller. The constructor reads account_list.txt to pick the selected account,
 * loads that account's config (SMTP settings, sender, keyword lists, signature), fills the address
 * combo from address.txt and shows the HTML template from mail.txt. Assigning ReceiveDatafwre
 * afterwards reuses that state: it turns the form into a forward, reply or continued draft. It
 * puts quoted text in front of the signature the constructor already placed in textBody.
 * RemoveReadonlyAttribute is a standalone recursive helper that shares no state with the form.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Globalization;

namespace vallerex
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// The getter only returns the stored array. The setter does the work: it keeps the
        /// caller's array, reads a mode tag from element 0 ("fw", "re" or "yet") and fills
        /// recipients, subject, body, HTML view and textBox3 to textBox5 from elements 2 to 8. It
        /// then blanks every element.
        /// </summary>
        public string[] ReceiveDatafwre
        {
            get
            {
                return receiveDatafwre;
            }
            set
            {
                receiveDatafwre = value;
                // Base folder for the per-mode subfolder paths that are paired with each recipient
                // in listBox1.
                string path = Application.LocalUserAppDataPath;

                // Forward mode sets fw_flg, takes recipients from element 2, prefixes the subject
                // with "FW:" and quotes the plain body from element 4 line by line.
                if (receiveDatafwre[0] == "fw")
                {
                    fw_flg = true;

                    //TOパラメータセット
                    string to=receiveDatafwre[2];
                    string temphyoji = "";
                    // Splits element 2 on ';' and emits a token at each separator and at the final
                    // character, which is appended first unless it is itself ';'. For "a@x;b@y"
                    // this gives "a@x" at i=3 and "b@y" at i=6. An empty string adds nothing, and
                    // ";;" adds two empty entries.
                    for (int i = 0; i < to.Length; i++)
                    {
                        if (to.Substring(i, 1) == ";" || i == to.Length-1)
                        {
                            if (to.Substring(i, 1) != ";") temphyoji += to.Substring(i, 1);
                            listBox2.Items.Add(temphyoji);
                            // Each recipient gets a path under the fw subfolder, at the same index
                            // as its entry in listBox2.
                            listBox1.Items.Add(path + "\\fw\\" + temphyoji);
                            temphyoji = "";
                        }
                        else
                        {
                            temphyoji = temphyoji + to.Substring(i, 1);
                        }
                    }

                    //サブジェクトセット
                    textSubject.Text ="FW:"+receiveDatafwre[3];

                    //▼付き本文セット
                    string tempStr = receiveDatafwre[4];

                    //添付ファイル
                    textBox4.Text = receiveDatafwre[7];
                    textBox5.Text = receiveDatafwre[8];

                    temphyoji = "";
                    string temphonbun = "";
                    bool gyou = false;

                    // Builds the quoted body one character at a time. For "ab\r\ncd" the \r at i=2
                    // closes "ab\r" into "＞ab\r\r\n", the \n at i=3 is skipped, and the final 'd'
                    // closes "cd" into "＞cd\r\n".
                    for (int i = 0; i < tempStr.Length; i++)
                    { 
                        // A line ends at a \r directly followed by \n, or at the last character.
                        // That closing character stays in the line text before "＞" and "\r\n" wrap
                        // it.
                        if ((tempStr.Substring(i, 1) == "\r" && tempStr.Substring(i + 1, 1) == "\n") || i == tempStr.Length - 1)
                        {
                            temphyoji += tempStr.Substring(i, 1);
                            temphonbun = temphonbun + "＞" + temphyoji + "\r\n";
                            temphyoji = "";
                            gyou = true;
                        }
                        else
                        {
                            // gyou marks that a line has just closed, so the \n after the \r is
                            // not copied into the next line. The flag clears on that \n.
                            if (!gyou)
                            {
                                temphyoji = temphyoji + tempStr.Substring(i, 1);
                            }

                            if (gyou && tempStr.Substring(i, 1) == "\n")
                            {
                                gyou = false;
                            }
                        }
                    }
                    // Quoted lines go in front of the existing body, which the constructor filled
                    // with the account signature, so the signature ends up below the quote.
                    textBody.Text = temphonbun + textBody.Text;
                    // Element 5 carries HTML. An empty string leaves the template that the
                    // constructor loaded in the browser.
                    if (receiveDatafwre[5] != "")
                    {
                        webBrowser1.Document.OpenNew(false);
                        webBrowser1.DocumentText = receiveDatafwre[5];
                    }


                    // The array is the caller's own reference, so blanking it clears the caller's
                    // copy too. It also empties element 0, which stops the "re" and "yet" checks
                    // below from firing on the same assignment.
                    for (int i = 0; i < receiveDatafwre.Length; i++)
                        receiveDatafwre[i] = "";

                }

                // Reply mode follows the same split-and-quote steps and also sets fw_flg. It
                // differs in three ways: paths use the re subfolder, the subject gets "RE:", and
                // element 6 additionally fills textBox3.
                if (receiveDatafwre[0] == "re")
                {
                    fw_flg = true;

                    //TOパラメータセット
                    string toAddress = receiveDatafwre[2];
                    string temphyoji = "";
                    for (int i = 0; i < toAddress.Length; i++)
                    {
                        if (toAddress.Substring(i, 1) == ";" || i == toAddress.Length - 1)
                        {
                            if (toAddress.Substring(i, 1) != ";") temphyoji += toAddress.Substring(i, 1);
                            listBox2.Items.Add(temphyoji);//To欄
                            listBox1.Items.Add(path + "\\re\\" + temphyoji);//添付欄
                            temphyoji = "";
                        }
                        else
                        {
                            temphyoji = temphyoji + toAddress.Substring(i, 1);
                        }
                    }
                    //サブジェクトセット
                    textSubject.Text = "RE:" + receiveDatafwre[3];
    

                    //▼付き本文セット
                    //随時添付ファイル
                    textBox4.Text = receiveDatafwre[7];
                    textBox5.Text = receiveDatafwre[8];

                    string tempStr = receiveDatafwre[4];

                    temphyoji = "";
                    string temphonbun = "";
                    bool gyou = false;

                    for (int i = 0; i < tempStr.Length; i++)
                    {
                        if ((tempStr.Substring(i, 1) == "\r" && tempStr.Substring(i + 1, 1) == "\n") || i == tempStr.Length - 1)
                        {
                            temphyoji += tempStr.Substring(i, 1);
                            temphonbun = temphonbun + "＞" + temphyoji + "\r\n";
                            temphyoji = "";
                            gyou = true;
                        }
                        else
                        {
                            if (!gyou)
                            {
                                temphyoji = temphyoji + tempStr.Substring(i, 1);
                            }


                            if (gyou && tempStr.Substring(i, 1) == "\n")
                            {
                                gyou = false;
                            }

                        }
                    }
                    textBody.Text = temphonbun + textBody.Text;
                    if (receiveDatafwre[5] != "")
                    {
                        webBrowser1.Document.OpenNew(false);
                        webBrowser1.DocumentText = receiveDatafwre[5];
                    }

                    // Only the reply and continue branches copy element 6.
                    textBox3.Text = receiveDatafwre[6];


                    for (int i = 0; i < receiveDatafwre.Length; i++)
                        receiveDatafwre[i] = "";

                }

                // 続きを作成する
                if( receiveDatafwre[0] == "yet" )
                {
                    // Continue-draft mode sets rld_flg instead of fw_flg and pairs recipients with
                    // paths directly in the app data folder. It restores subject and body
                    // unchanged, with no prefix or quoting.
                    rld_flg = true;
                    //TOパラメータセット
                    string toAddress = receiveDatafwre[2];
                    string temphyoji = "";
                    for (int i = 0; i < toAddress.Length; i++)
                    {
                        if (toAddress.Substring(i, 1) == ";" || i == toAddress.Length - 1)
                        {
                            if (toAddress.Substring(i, 1) != ";") temphyoji += toAddress.Substring(i, 1);
                            listBox2.Items.Add(temphyoji);            // To欄
                            listBox1.Items.Add(path + "\\" + temphyoji); // 添付欄
                            temphyoji = "";
                        }
                        else
                        {
                            temphyoji = temphyoji + toAddress.Substring(i, 1);
                        }
                    }

                    //サブジェクトセット
                    textSubject.Text = receiveDatafwre[3];
                    // The saved body replaces the signature text the constructor wrote instead of
                    // being prepended to it.
                    textBody.Text = receiveDatafwre[4];

                    //添付ファイル
                    textBox4.Text = receiveDatafwre[7];
                    textBox5.Text = receiveDatafwre[8];

                    // reload_html keeps the draft's HTML, or "" when there is none, apart from the
                    // browser's copy.
                    reload_html = receiveDatafwre[5];

                    if (receiveDatafwre[5] != "")
                    {
                        webBrowser1.Document.OpenNew(false);
                        webBrowser1.DocumentText = receiveDatafwre[5];
                    }

                    textBox3.Text = receiveDatafwre[6];


                    for (int i = 0; i < receiveDatafwre.Length; i++)
                        receiveDatafwre[i] = "";
                }

            }
        }

        private IContainer components = null;

        // Account list read here
        public Form2()
        {
            // The controls must exist before any of the Items or Text assignments below.
            InitializeComponent();
 
            // Key passed to DecryptString for every account, config and address file read below.
            password = "ENCRYPTION_PASSWORD_PLACEHOLDER";

            //カレントディレクトリ
            string currentDir = Directory.GetCurrentDirectory();
            string path = Application.LocalUserAppDataPath;

            // SSL starts off and is enabled only when the config says "SSL". use_tls is assigned
            // only when the config says "TLS".
            use_ssl = false;

            comboBox1.Items.Add("Black");
            comboBox1.Items.Add("White");
            comboBox1.Items.Add("Red");
            comboBox1.Items.Add("Yellow");
            comboBox1.Items.Add("Blue");
            comboBox2.Items.Add("Black");
            comboBox2.Items.Add("White");
            comboBox2.Items.Add("Red");
            comboBox2.Items.Add("Yellow");
            comboBox2.Items.Add("Blue");
            // The defaults index into the five names above: White for comboBox1 and Black for
            // comboBox2.
            comboBox1.SelectedIndex=1;
            comboBox2.SelectedIndex = 0;

            // If no account line carries the & marker, selected_setting stays empty and the config
            // looked up becomes config_.txt.
            selected_setting = "";
            reload_html = "";

            // Getting account_list.txt
            if (System.IO.File.Exists(path + "\\account_list.txt"))
            {
                // Each line is decrypted separately. Blank lines stay blank instead of going
                // through DecryptString.
                string[] tempbox = System.IO.File.ReadAllLines(path + "\\account_list.txt", Encoding.GetEncoding("Shift_JIS"));
                int yloop = tempbox.Length;
                string[] accounts = new string[yloop];

                for (int c = 0; c < yloop; c++)
                {
                    // 暗号化版
                    accounts[c] = tempbox[c] == "" ? "" : DecryptString(tempbox[c], password);
                }
                for (int i = 0; i < accounts.Length; i++)
                {
                    // account_list．txtで&が付いた行が選択されたアカウントを意味する．
                    if (0 <= accounts[i].IndexOf("&"))
                    {
                        // Drops the last character, which removes the marker when & ends the line,
                        // so "work&" gives "work". If several lines contain &, the last one wins.
                        selected_setting = accounts[i].Substring(0, accounts[i].Length - 1);
                    }
                }
            }

            // Getting account info
            if (System.IO.File.Exists(path + "\\config_" + selected_setting + ".txt"))
            {
                // Config lines are read by position: 4 SMTP host, 5 "SSL" or "TLS", 6 port, 7
                // "use" sets use_certification, 8 user ID, 9 password, 10 sender, 11 keywords, 12
                // wildcard keywords, and 14 onward the signature.
                string[] tempbox = System.IO.File.ReadAllLines(path + "\\config_" + selected_setting + ".txt", Encoding.GetEncoding("Shift_JIS"));
                int yloop = tempbox.Length;
                receiveData = new string[yloop];

                for (int c = 0; c < yloop; c++)
                {
                    // 暗号化版
                    receiveData[c] = DecryptString(tempbox[c], password);
                }
                smtpServer = receiveData[4];

                if (receiveData[5] == "SSL")
                {
                    use_ssl = true;
                }
                // ssl or tls add 20170328
                if (receiveData[5] == "TLS")
                {
                    use_tls = true;
                }
                // int.Parse throws a FormatException unless the decrypted port line is a plain
                // integer.
                smtpPort = int.Parse(receiveData[6]);
                if (receiveData[7] == "use")
                {
                    use_certification = true;
                }
                else
                {
                    use_certification = false;
                }
                ID = receiveData[8];
                pass = receiveData[9];
                String sender_line = receiveData[10];
                String sender_mail = "";
                String sender_name = "";
                // 大文字小文字を無視
                CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
                // startインデックスの文字列からはじまり，endのインデックスの文字列で終わる文字列を抽出

                int start1 = ci.IndexOf(sender_line, "<", CompareOptions.OrdinalIgnoreCase);
                int end1 = ci.IndexOf(sender_line, ">", CompareOptions.OrdinalIgnoreCase);
                if (start1 >= 0 && end1 >= 0)
                {
                    sender_mail = sender_line.Substring(start1 + 1, end1 - start1 - 1);
                    string pre = sender_line.Substring(0, start1);
                    string post = sender_line.Substring(end1 + 1);
                    if (pre.Length > 0)
                        sender_name = pre;
                    else
                        sender_name = post;
                }
                else
                    sender_mail = sender_line;
                
                sender = sender_mail;
                // The angle-bracket form is rebuilt every time, so a bare address displays as
                // "<addr>".
                txSender.Text = sender_name + "<" + sender + ">";
                kensakuword = receiveData[11];
                kensakuwcard = receiveData[12];

                // Each non-empty line from index 14 onward is appended to the body as a signature
                // line.
                for (int i = 14; i < receiveData.Length; i++)
                {
                    String temp = receiveData[i];
                    if (temp.Length > 0)
                    {
                        textBody.Text = textBody.Text + temp + "\r\n";
                    }
                }

                txtAddress.Text = smtpServer;
                txPort.Text =  "" + smtpPort;
                txtPassword.Text = pass;
                txtUserID.Text = ID;
                textBox2.Text = kensakuword;
                textBox7.Text = kensakuwcard;
                cnt = 0;
                // "----------" means no keywords. The first pass sizes the array: the count of
                // ASCII and full-width commas, plus one when the string does not end in a comma.
                if (kensakuword != "----------")
                {
                    string hyoji = "";
                    string hyoji2 = "";
                    for (int i = 0; i <= kensakuword.Length; i++)
                    {
                        string hanbetu = "";
                        if (i < kensakuword.Length)
                        {
                            hanbetu = "";
                            hanbetu = kensakuword.Substring(i, 1);
                        }
                        if (hanbetu == "," || hanbetu == "，")
                        {
                            cnt++;
                        }
                    }
                    if (kensakuword.Substring(kensakuword.Length - 1) != "," && kensakuword.Substring(kensakuword.Length - 1) != "，")
                        cnt++;
                    searchword = new string[cnt];
                    int loopcount = 0;

                    // The loop runs to i == Length so the last word is flushed without a trailing
                    // comma, and empty segments are skipped. For "a,,b" the array gets size 3, but
                    // only "a" and "b" are stored, leaving the third slot null.
                    for (int i = 0; i <= kensakuword.Length; i++)
                    {
                        if (i < kensakuword.Length)
                        {
                            hyoji2 = "";
                            hyoji2 = kensakuword.Substring(i, 1);
                        }
                        if (hyoji2 == "," || hyoji2 == "，" || i == kensakuword.Length)
                        {

                            if (hyoji != "")
                            {
                                if (hyoji != "")
                                {
                                    searchword[loopcount] = hyoji;
                                    hyoji = "";
                                    loopcount++;
                                }
                            }
                        }
                        else
                        {
                            hyoji = hyoji + hyoji2;
                        }
                    }
                    // cnt ends as the number of words actually stored (2 in that example), not the
                    // array length.
                    cnt = loopcount;

                }

                // Wildcard keywords are split the same way. wcnt is incremented from its current
                // value rather than reset, and it is not overwritten with loopcount, so it keeps
                // the allocated size.
                if (kensakuwcard != "----------")
                {
                    string hyoji = "";
                    string hyoji2 = "";
                    for (int i = 0; i <= kensakuwcard.Length; i++)
                    {
                        string hanbetu = "";
                        if (i < kensakuwcard.Length)
                        {
                            hanbetu = "";
                            hanbetu = kensakuwcard.Substring(i, 1);
                        }
                        if (hanbetu == "," || hanbetu == "，")
                        {
                            wcnt++;
                        }
                    }
                    if (kensakuwcard.Substring(kensakuwcard.Length - 1) != "," && kensakuwcard.Substring(kensakuwcard.Length - 1) != "，")
                        wcnt++;
                    searchwcard = new string[wcnt];
                    int loopcount = 0;

                    for (int i = 0; i <= kensakuwcard.Length; i++)
                    {
                        if (i < kensakuwcard.Length)
                        {
                            hyoji2 = "";
                            hyoji2 = kensakuwcard.Substring(i, 1);
                        }
                        if (hyoji2 == "," || hyoji2 == "，" || i == kensakuwcard.Length)
                        {

                            if (hyoji != "")
                            {
                                searchwcard[loopcount] = hyoji;
                                hyoji = "";
                                loopcount++;
                            }
                        }
                        else
                        {
                            hyoji = hyoji + hyoji2;
                        }
                    }
                }
            }
            // config ファイルがないとき
            else
            {
                
                // Without a config the form still opens. It gets placeholder server, port 587 and
                // credentials, and a template signature in the body, and use_ssl stays false.
                System.Windows.Forms.MessageBox.Show("設定ファイルが見つかりません。送受信前に、必要な設定を行って下さい。（＞Ａ＜）");

                ID = "sample id";
                pass = "sample pw";
                smtpPort = 587;
                smtpServer = "smtp.mail.sample.co.jp";
                sender = "unknouw_sender";
                kensakuword = "";

                txtAddress.Text = smtpServer;
                txPort.Text = "" + smtpPort;
                txtPassword.Text = pass;
                txtUserID.Text = ID;
                txSender.Text = sender;
                textBox2.Text = kensakuword;


                textBody.Text = "//=====================================\r\nデフォルト署名\r\n株式会社○×△\r\n□部◇課　おたすけ花子\r\nTel:０３－１２－３４５６\r\n//=====================================";
            }

            //アドレス読み込み
            if (System.IO.File.Exists(path + "\\address.txt"))
            {
                // The address file is decrypted as one string, unlike the per-line account and
                // config files, and its entries are separated by commas.
                System.IO.StreamReader addfile = new System.IO.StreamReader(path + "\\address.txt", Encoding.GetEncoding("Shift_JIS"));


                //全部ファイルの中身をよみこんでstrに代入する。
                String str = addfile.ReadToEnd();
                String str2 = "";
                addfile.Close();

                // Decrypt file
                str2 = DecryptString(str, password);
                String hanbetu = "";
                String hyoji = "";
                address_cnt = 0;
                // Counting runs to i == Length so the final entry counts too, giving commas plus
                // one: "a@x,b@y" gives address_cnt 2.
                for (int i = 0; i <= str2.Length; i++)//一文字ずつ調べてアドレスの個数を数える。
                {
                    if (i < str2.Length)
                    {
                        hanbetu = "";
                        hanbetu = str2.Substring(i, 1);
                    }
                    if (hanbetu == "," || i == str2.Length)
                    {

                        address_cnt++;
                    }
                }
                // Adds 100 spare slots beyond the entries found. The fallback branch below
                // allocates the same way from the current address_cnt.
                address = new String[address_cnt + 100];//入力された","の数。一文字、一文字比べて、,の数だけ配列を作る。

                int loopcount = 0;
                for (int i = 0; i <= str2.Length; i++)
                {
                    if (i < str2.Length)
                    {
                        hanbetu = "";
                        hanbetu = str2.Substring(i, 1);
                    }
                    // Every segment is stored and added to the To combo, including empty ones, so
                    // "a@x," also puts an empty entry at index 1.
                    if (hanbetu == "," || i == str2.Length)
                    {
                        address[loopcount] = hyoji;
                    
                        textToAddressCombo.Items.Add(hyoji);
                        hyoji = "";
                        loopcount++;
                    }
                    else
                    {
                        hyoji = hyoji + hanbetu;
                    }
                }
            }
            else
            {
                address = new string[address_cnt + 100];
            }

            // Loading mail.txt(blank page)
            System.IO.StreamReader mailFile = new System.IO.StreamReader(currentDir + "\\mail.txt", Encoding.GetEncoding("Shift_JIS"));
            temp_mailBody = mailFile.ReadToEnd();
            mailFile.Close();

            // The template is shown first and copied to save_html. ReceiveDatafwre may later
            // replace the browser content when it carries HTML.
            webBrowser1.DocumentText = temp_mailBody;

            // 修正画面保存用
            save_html = temp_mailBody;
        }

        // フォルダ内にフォルダがあった場合は再帰的にそこのフォルダの読み取り専用属性も解除
        public static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            // Assigning Normal replaces all attributes, not only ReadOnly, so a read-only entry
            // also loses flags such as Hidden. Entries that are not read-only keep theirs.
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) ==
                FileAttributes.ReadOnly)
                dirInfo.Attributes = FileAttributes.Normal;
            // Only files directly in this folder are handled here. Deeper files are reached
            // through the recursive call on each subfolder below.
            foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles())
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) ==
                    FileAttributes.ReadOnly)
                    fileInfo.Attributes = FileAttributes.Normal;
            }
            foreach (System.IO.DirectoryInfo subdir in dirInfo.GetDirectories())
                RemoveReadonlyAttribute(subdir);
        }

    }
}
