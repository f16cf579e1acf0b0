/*
 * Runs the main window of a POP/IMAP mail client built on the DRADETEC.Net and DRADETEC.Reader
 * libraries. At start-up the constructor decrypts the account list, the marked account's settings
 * and its received and sent histories from the per-user local application data folder into fields
 * and two list views. The ReceiveData setter repeats this when new settings are pushed in, saving
 * the old account's histories first. Menu and list handlers each open their own connection, find a
 * mail by the UID kept in column 4 of listView1, act on it and close again. Form1_FormClosed
 * writes both histories back, encrypted under the passphrase in password.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using DRADETEC.Net;
using DRADETEC.Reader;

namespace vallerex{	public class Form1 : Form{
		/// <summary>
		/// UIDs of received mails, with room for 10000 entries; uid_cnt is the index of the next
		/// free slot. It is filled from column 4 of each history row at load time and from each
		/// newly received UID, and it is replaced, with uid_cnt reset to 0, when the ReceiveData
		/// setter switches accounts.
		/// </summary>
		String[] UID_REC;
		int uid_cnt;
		/// <summary>
		/// Decrypted lines of config_&lt;account&gt;.txt, read by position: 0 receive host, 1 "pop"
		/// or "imap", 2 "SSL" or "TLS" for receiving, 3 receive port, 4 SMTP host, 5 "SSL" or "TLS"
		/// for sending, 6 SMTP port, 7 "use" to turn certification on, 8 user ID, 9 password, 10
		/// sender. Any other text in slots 2 and 5 leaves both encryption flags false, and fewer
		/// than eleven lines make index 10 throw.
		/// </summary>
		String[] receiveData;
		/// <summary>
		/// Last row pushed in through ReceiveData2: slot 0 must parse as an int, and slots 1 to 9
		/// become the nine columns of one listView2 row.
		/// </summary>
		String[] receiveData2;
		/// <summary>
		/// Ten slots handed to the send form by the send menu handler and blanked right after.
		/// listView2_DoubleClick fills slots 0 to 8 from an unsent row, with "yet" in slot 0.
		/// </summary>
		public String[] receiveDatafwre;
		String server;
		int Port;
		/// <summary>
		/// 0 selects the POP branch and 1 the IMAP branch in every handler that connects.
		/// </summary>
		int server_type;
		String ID;
		String pass;
		String smtpServer;
		int smtpPort;
		String sender;
		/// <summary>
		/// Set when dradetec.dll is missing from the working directory. The mail menus are disabled
		/// at that point already, so the flag only suppresses the later missing-settings message.
		/// </summary>
		bool dradetecMissing;
		bool use_rssl;
		bool use_rtls;
		bool use_sssl;
		bool use_stls;
		bool use_certification;
		/// <summary>
		/// Stop request for the receive loop. A second click on the receive menu is handled while
		/// the loop sits in Application.DoEvents; that click sets this true, and the loop checks it
		/// at the top of each pass.
		/// </summary>
		bool terminate;
		/// <summary>
		/// Account whose config and history files are used. It stays empty when no account line is
		/// marked; the config path is then config_.txt and closing the form saves no history.
		/// </summary>
		String selected_setting;
		/// <summary>
		/// Account that was active before the last ReceiveData assignment. It is emptied when the
		/// account did not change, so a non-empty value means the histories must be switched.
		/// </summary>
		String old_setting;
		/// <summary>
		/// Passphrase for every EncryptString and DecryptString call in this form. The account
		/// list, config and history files are read with it, and the histories are written with it.
		/// </summary>
		String password;
		private Form2 frm2;
		private Form3 frm3;
		private Form5 frm5;
		private Form6 frm6;
		private Form7 frm7;
		/// <summary>
		/// Non-null while a POP connection is open. The double-click, delete and right-click
		/// handlers return at once when it is already set, so only one of those POP operations runs
		/// at a time.
		/// </summary>
		private PopClient PopClient = null;
		/// <summary>
		/// Only the right-click handler tests this before connecting; the other IMAP paths assign a
		/// new client over it.
		/// </summary>
		private ImapClient ImapClient = null;
		private TextBox txtAddress;
		private TextBox txtUserID;
		private TextBox txtPassword;
		private Button button2;
		private ToolStripStatusLabel statusBarPanel1;
		private ToolStripStatusLabel statusBarPanel2;
		private ToolStripStatusLabel statusBarPanel3;
		private StatusStrip statusStrip1;
		private Label label4;
		private TextBox txPort;
		private Label label6;
		private Label label5;
		private TextBox txsmtpPort;
		private TextBox txSMTP;
		private Label label7;
		private TextBox txSender;
		private SaveFileDialog saveFileDialog1;
		private TextBox textBox2;
		private Button button5;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TextBox textBox1;
		private RichTextBox richTextBox1;
		private ListView listView1;
		private ColumnHeader columnHeader5;
		private ListView listView3;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private TabPage tabPage3;
		private ListView listView2;
		private TextBox textBox3;
		private ListView listView4;
		private TextBox textBox4;
		private Label label8;
		private ColumnHeader columnHeader19;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem 受信rToolStripMenuItem;
		private ToolStripMenuItem 送信sToolStripMenuItem;
		private ToolStripMenuItem 設定cToolStripMenuItem;
		private ToolStripMenuItem 削除dToolStripMenuItem;
		private ToolStripMenuItem aToolStripMenuItem;
		private ToolStripMenuItem 履歴の更新mToolStripMenuItem;
		private ToolStripMenuItem ヘルプhToolStripMenuItem;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader21;
		private ColumnHeader columnHeader22;
		private ColumnHeader columnHeader23;
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(){	Application.EnableVisualStyles();
			// Must run before the first window is created, which is why it comes before new
			// Form1().
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
		#region "暗号化文字列CSV構造で出力"

		/// <summary>
		/// Uses Rijndael at its default 256-bit key and 128-bit block, so GenerateKeyFromPassword
		/// yields a 32-byte key and a 16-byte IV. The text becomes UTF-8 bytes, goes through one
		/// TransformFinalBlock with the default padding, and is returned as Base64. The key and IV
		/// depend only on the password, so DecryptString can rebuild them the same way. An empty
		/// input still yields one padded 16-byte block, which is a 24-character Base64 string.
		/// </summary>
		public static string EncryptString(string sourceString, string password){	//暗号化アルゴリズムを作成
			RijndaelManaged aes = new RijndaelManaged();
			//共有キーと初期化ベクターを作成
			byte[] key, iv;
			GenerateKeyFromPassword(password, aes.KeySize, out key, aes.BlockSize, out iv);
			aes.Key = key;	aes.IV = iv;	//文字列をバイト型配列に変換する
			byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);
			//対象の文字列を暗号化する
			ICryptoTransform encryptor = aes.CreateEncryptor();
			byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
			encryptor.Dispose();
			//暗号化された文字列を返す
			return Convert.ToBase64String(encBytes);
		}

		#endregion

		#region "復号化文字列CSV構造で出力"

		/// <summary>
		/// Reverses EncryptString: Base64 to bytes, the same derived key and IV, decryption, then
		/// UTF-8 text. An empty string gives zero bytes, which the padding removal cannot accept,
		/// so the callers test for empty data before they call this. Data encrypted under another
		/// passphrase normally fails here with a CryptographicException.
		/// </summary>
		public static string DecryptString(string sourceString, string password){	//暗号化アルゴリズムを作成
			RijndaelManaged aes = new RijndaelManaged();
			//共有キーと初期化ベクターを作成
			byte[] key, iv;
			GenerateKeyFromPassword(password, aes.KeySize, out key, aes.BlockSize, out iv);
			aes.Key = key;	aes.IV = iv;	//文字列をバイト型配列に戻す
			// Throws FormatException when the stored text is not valid Base64, for example after a
			// history file has been edited by hand.
			byte[] strBytes = Convert.FromBase64String(sourceString);
			//対象の文字列を復号化する
			ICryptoTransform decryptor = aes.CreateDecryptor();
			byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
			decryptor.Dispose();
			//元に戻った文字列を返す
			return System.Text.Encoding.UTF8.GetString(decBytes);
		}

		/// <summary>
		///パスワードから共有キーと初期化ベクターを作成する
		/// </summary>
		/// <param name="password">基になるパスワード</param>
		/// <param name="keySize">共有キーのサイズ（ビット）</param>
		/// <param name="key">作成された共有キー</param>
		/// <param name="blockSize">初期化ベクターのサイズ（ビット）</param>
		/// <param name="iv">作成された初期化ベクター</param>
		private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv){	//saltを決める
			// Derives the key and then the IV from one PBKDF2 (Rfc2898DeriveBytes) stream with a
			// fixed salt and 1000 iterations. The two GetBytes calls must stay in this order,
			// because the IV is taken from the bytes that follow the key. Example: keySize 256 and
			// blockSize 128 take bytes 0 to 31 as the key and bytes 32 to 47 as the IV. The salt
			// must be at least 8 bytes or the constructor throws, and any change to it changes
			// every key.
			byte[] salt= Encoding.UTF8.GetBytes("saltは必ず8バイト以上");
			//パスワードから共有キーと初期化ベクターを作成する
			Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt);
			//反復処理回数を指定する
			deriveBytes.IterationCount =1000;
			//共有キーと初期化ベクターを生成する
			key = deriveBytes.GetBytes(keySize / 8);
			iv = deriveBytes.GetBytes(blockSize / 8);
		}
		#endregion
		/// <summary>
		/// Decodes quoted-printable text by turning it into URL encoding. Soft line breaks ("=" at
		/// the end of a line) are removed, literal % and + are escaped so that UrlDecode keeps
		/// them, each "=" followed by two hex digits becomes "%", and UrlDecode then joins the %XX
		/// bytes and reads them as Shift_JIS. Example: "100%=3D" becomes "100%25=3D", then
		/// "100%25%3D", and decodes to "100%=".
		/// </summary>
		private string decode_printable(string source){	string result = source;
			result=result.Replace("=\r\n","");
			result=result.Replace("=\r","");
			result=result.Replace("=\n","");
			int i=0;
			int id=0;
			//=XX を %XX に置き換えてからURLデコードする（元の % と + はそのまま残す）
			result=result.Replace("%","%25").Replace("+","%2B");
			while(true){
				// i moves to one past each "=" it examines, so the loop ends once no "=" remains
				// after i. Replacing "=" with "%" keeps the length, so the positions already found
				// stay valid.
				if(i>result.Length-1)break;
				id=result.IndexOf("=",i);
				if(id>=0){
					// The id+3 bound makes sure two characters follow the "=". The parsed number
					// itself is not kept; ToInt32 only tests that the pair is hex, and a pair such
					// as "G1" throws, is caught, and stays as it is.
					if(id+3<=result.Length){	try{	int uniCode = System.Convert.ToInt32(result.Substring(id+1,2),16);
							string star="";
							star+=result.Substring(0,id);
							star+=result.Substring(id,3).Replace("=","%");
							star+=result.Substring(id+3);
							result=star;
						}catch{}
					}
					i=id+1;
				}else				break;
			}
			result = HttpUtility.UrlDecode(result,System.Text.Encoding.GetEncoding("Shift_JIS"));
			return result;
		}
		/// <summary>
		/// Designer container. InitializeComponent does not assign it, so Dispose only disposes it
		/// if something else sets it.
		/// </summary>
		System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Builds the window and checks for the helper files in the working directory. It then
		/// loads the marked account: its settings go into fields and hidden text boxes, and its
		/// received and sent histories go into listView1 and listView2. The splash is closed on
		/// both the missing-config path and the normal path.
		/// </summary>
		public Form1(){	//
			// Windows Form デザイナ サポートに必要です
			//
			InitializeComponent();
			// Every file this constructor reads below is decrypted with this passphrase, and the
			// histories this form writes later are encrypted with it.
			password="ENCRYPTION_PASSWORD_PLACEHOLDER";
			SplashForm splash=new SplashForm();
			Random r=new Random();
			// Next(10) returns a value from 0 to 9.
			splash.SelectImage=r.Next(10);
			splash.Show();
			splash.Refresh();
			// For each entry in the Windows folder the splash text is set, events are pumped and
			// the thread sleeps 10 ms. The splash therefore stays up for about 10 ms per file; 300
			// files give roughly three seconds.
			string[] files = System.IO.Directory.GetFiles("C:\\Windows");
			foreach (string file in files){	splash.ProgressMsg = "読み込み中……";
				splash.ProgressMsg1 = "（・Ａ・）";
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			// The library and the converter are looked for in the current working directory, not
			// beside the executable, so starting the program from another working directory takes
			// the missing branches.
			string current=System.IO.Directory.GetCurrentDirectory();
			if(System.IO.File.Exists(current+"\\dradetec.dll")){	dradetecMissing=false;
			}else{	MessageBox.Show("dradetec.dllが見つかりません。メールの送受信はできません（ｉωｉ）");
				// Without the DLL the receive, send, delete, address-book and history menus are
				// disabled, which leaves only settings and help usable.
				受信rToolStripMenuItem.Enabled=false;
				送信sToolStripMenuItem.Enabled=false;
				削除dToolStripMenuItem.Enabled=false;
				aToolStripMenuItem.Enabled=false;
				履歴の更新mToolStripMenuItem.Enabled=false;
				dradetecMissing=true;
			}if(System.IO.File.Exists(current+"\\xdoc2txt.exe")){	label8.Text="";
			}else{	MessageBox.Show("xdoc2txt.exeが見つかりません。送信メールの内容確認はできません。");
				label8.Text="メールの内容確認はできません。";
			}
			//アプリケーションデータパスの取得
			string dataPath= Application.LocalUserAppDataPath;
			// Stays empty until an account line marked with "&" is found. That name then selects
			// config_<name>.txt, <name>Receive.txt and <name>Send.txt.
			selected_setting="";
			receiveDatafwre=new string[10];
			old_setting="";
			// Each non-empty line holds one encrypted account name. Blank lines are left as null
			// and skipped in the search below. The marked line keeps the marker as its last
			// character, and Substring drops that character, so "home&" gives "home". If several
			// lines contain "&", the last one wins.
			if(System.IO.File.Exists(dataPath+"\\account_list.txt")){	//アカウント一覧の読み込み
				String[] cnv=System.IO.File.ReadAllLines(dataPath+"\\account_list.txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
				String[] accounts = new String[cnv.Length];
				for(int i=0;i<cnv.Length;i++){	if(cnv[i]!=""){		//復号化
						accounts[i]=Form1.DecryptString(cnv[i],password);
					}
				}
				//現在の選択されているアカウントは何?
				for(int i=0;i<accounts.Length;i++){
					if(accounts[i]!=null && 0<=accounts[i].IndexOf("&")){
						selected_setting=accounts[i].Substring(0,accounts[i].Length-1);
					}
				}
			}
			// When a marked account has no config file, construction ends after the message: the
			// settings fields and both histories are not loaded.
			if(!System.IO.File.Exists(dataPath+"\\config_"+selected_setting+".txt") && selected_setting!=""){	MessageBox.Show("選択されている"+selected_setting+"の設定情報が見つかりません。");
				splash.Close();
				splash.Dispose();
			}else{	if(System.IO.File.Exists(dataPath+"\\config_"+selected_setting+".txt")){	this.Text="たしかめーる♪おたすけ花子（・ω＜） "+selected_setting;
					listView1.Items.Clear();
					String[] cnv=System.IO.File.ReadAllLines(dataPath+"\\config_"+selected_setting+".txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
					receiveData = new String[cnv.Length];
					statusBarPanel1.Text="";
					for(int i=0;i<cnv.Length;i++){	if(cnv[i]!=""){		//復号化
							receiveData[i]=Form1.DecryptString(cnv[i],password);
						}
					}
					server=receiveData[0];
					// The later checks of slot 1 repeat this one. The net result is 1 for "imap"
					// and 0 for any other value.
					if(receiveData[1]=="imap"){	server_type=1;
					}else		server_type=0;
					use_rssl=false;
					use_rtls=false;
					if(receiveData[2]=="SSL"){	use_rssl=true;
					}
					if(receiveData[2]=="TLS"){	use_rtls=true;
					}
					if(receiveData[1]=="pop"){	server_type=0;
					}
					if(receiveData[1]=="imap"){	server_type=1;
					}
					Port=int.Parse(receiveData[3]);
					smtpServer=receiveData[4];
					use_sssl=false;
					use_stls=false;
					if(receiveData[5]=="SSL"){	use_sssl=true;
					}
					if(receiveData[5]=="TLS"){	use_stls=true;
					}
					smtpPort=int.Parse(receiveData[6]);
					if(receiveData[7]=="use"){	use_certification=true;
					}else		use_certification=false;
					ID=receiveData[8];
					pass=receiveData[9];
					sender=receiveData[10];
					// Assigning the hidden boxes fires their TextChanged handlers, which write the
					// same values back into the fields. POP logons read the host, user and
					// password from these boxes, while most IMAP logons read the ID and pass
					// fields, so boxes and fields must agree.
					txtAddress.Text=server;
					txPort.Text=Port+"";
					txtPassword.Text=pass;
					txtUserID.Text=ID;
					txSMTP.Text=smtpServer;
					txsmtpPort.Text=smtpPort+"";
					txSender.Text=sender;
				}else{	if(!dradetecMissing)MessageBox.Show("設定ファイルが見つかりません。送受信前に、必要な設定を行って下さい。（＞Ａ＜）");
					//設定ファイルが見つからない場合は仮の値を入れておく
					server="dummy_pop.aaa.co.jp";
					server_type=0;
					Port=110;
					ID="";
					pass="";
					smtpPort=25;
					smtpServer="dummy_smtp.aaa.co.jp";
					sender="unknouw_sender";
					txtAddress.Text=server;
					txPort.Text=Port+"";
					txtPassword.Text=pass;
					txtUserID.Text=ID;
					txSMTP.Text=smtpServer;
					txsmtpPort.Text=smtpPort+"";
					txSender.Text=sender;
				}	UID_REC=new String[10000];//受信履歴
				// The file holds one Base64 ciphertext. Once decrypted it is a flat
				// comma-separated run of fields, five per row in listView1's column order (date,
				// sender, subject, attachment, UID), with any commas inside fields turned into "_"
				// when the file was saved. KANMA counts the separators within the current row.
				if(System.IO.File.Exists(dataPath+"\\"+selected_setting+"Receive.txt")){	StreamReader stream = new StreamReader(dataPath+"\\"+selected_setting+"Receive.txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
					String stored = stream.ReadToEnd();
					String history="";
					stream.Close();
					if(stored!="")	//空データは復号化しない
						history=Form1.DecryptString(stored, password);
					int KANMA=0;
					String STR="";
					String id="";
					String from="";
					String subject="";
					String html="";
					String attachment="";
					int length=history.Length;
					// The loop runs one step past the end, so i==length acts as a final separator.
					// Example: in "d,f,s,a,u," the last comma arrives with KANMA at 4 and emits
					// the row; the extra step then only raises KANMA for an empty row. An empty
					// history adds no rows.
					for(int i=0;i<=length;i++){	if(i<length){	STR=history.Substring(i,1);}
						// Column 4 of each restored row, the UID, is also recorded in UID_REC so
						// that it counts as already received.
						if(STR=="," || i==length){	if(KANMA==4){	ListViewItem temp=new ListViewItem();temp.Text=id;temp.SubItems.Add(from);temp.SubItems.Add(subject);temp.SubItems.Add(html);temp.SubItems.Add(attachment);listView1.Items.Add(temp);UID_REC[uid_cnt]=attachment;uid_cnt++;KANMA=0;id="";from="";subject="";html="";attachment="";}else		KANMA++;}else{	if(KANMA==0){	id+=STR;}
							if(KANMA==1){	from+=STR;}
							if(KANMA==2){	subject+=STR;}
							if(KANMA==3){	html+=STR;}
							if(KANMA==4){	attachment+=STR;}
						}
					}
				}//送信履歴
				// Same format as the received history, but with nine fields per row in listView2's
				// column order. A row whose nine fields are all empty is dropped instead of added.
				if(System.IO.File.Exists(dataPath+"\\"+selected_setting+"Send.txt")){	StreamReader stream = new StreamReader(dataPath+"\\"+selected_setting+"Send.txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
					String stored = stream.ReadToEnd();
					String history="";
					stream.Close();//空データは復号化失敗エラ〜になる。
					if(stored.Length>0)	history=Form1.DecryptString(stored, password);
					int KANMA=0;
					String STR="";
					String id="";
					String from="";
					String to="";
					String cc="";
					String bcc="";
					String subject="";
					String html="";
					String attachment="";
					String passed="";
					int length=history.Length;
					for(int i=0;i<=length;i++){	if(i<length){	STR=history.Substring(i,1);}
						if(STR=="," || i==length){	if(KANMA==8){	ListViewItem temp=new ListViewItem();temp.Text=id;temp.SubItems.Add(from);temp.SubItems.Add(to);temp.SubItems.Add(cc);temp.SubItems.Add(bcc);temp.SubItems.Add(subject);temp.SubItems.Add(html);temp.SubItems.Add(attachment);temp.SubItems.Add(passed);
									if(id=="" && from=="" && to=="" && cc=="" && bcc=="" && subject=="" && html=="" && attachment=="" && passed==""){}else	listView2.Items.Add(temp);KANMA=0;id="";from="";to="";cc="";bcc="";subject="";html="";attachment="";passed="";}else		KANMA++;}else{	if(KANMA==0){	id+=STR;}
							if(KANMA==1){	from+=STR;}
							if(KANMA==2){	to+=STR;}
							if(KANMA==3){	cc+=STR;}
							if(KANMA==4){	bcc+=STR;}
							if(KANMA==5){	subject+=STR;}
							if(KANMA==6){	html+=STR;}
							if(KANMA==7){	attachment+=STR;}
							if(KANMA==8){	passed+=STR;}
						}
					}
				}	splash.Close();
				splash.Dispose();
				Activate();//メインフォームをアクティブに戻す
			}
		}
		/// <summary>
		/// Returns the server mails whose UID is not in ReadUIDList, in server order. The whole
		/// list is scanned for each mail, so the cost is mails × list length. Null entries in the
		/// list, such as unused UID_REC slots, never match, because Equals(null) returns false.
		/// </summary>
		public MailData[] NoReadMails( PopClient PopClient, String[] ReadUIDList ){	ArrayList list = new ArrayList();
			foreach( MailData data in PopClient.MailDatas ){	bool bReaded = false;
				foreach( string uid in ReadUIDList ){	if( data.UID.Equals( uid ) ){	bReaded = true;
						break;
					}
				}
				if( !bReaded ){	list.Add( data );
				}
			}
			MailData[] NoReadMailList = (MailData[])list.ToArray( typeof( MailData ) );
			return NoReadMailList;
		}
		/// <summary>
		/// Applies the same filter to the mailbox whose name is "inbox" in any letter case. If
		/// several match, the last one wins; if none does, mailbox 0 is used, so at least one
		/// mailbox must exist.
		/// </summary>
		public IMailData[] NoReadImapMails( ImapClient ImapClient, String[] ReadUIDList ){	ArrayList list = new ArrayList();
			Mailbox[] mailboxes = ImapClient.GetMailBox();
			int n=0;
			for(int i=0;i<mailboxes.Length;i++){	if(mailboxes[i].Name.ToLower()=="inbox"){	n=i;
				}
			}
			IMailData[] datas = mailboxes[n].MailDatas;
			foreach( IMailData data in datas ){	bool bReaded = false;
				foreach( string uid in ReadUIDList ){	if( data.UID.Equals( uid ) ){	bReaded = true;
						break;
					}
				}
				if( !bReaded ){	list.Add( data );
				}
			}
			IMailData[] NoReadMailList = (IMailData[])list.ToArray( typeof( IMailData ) );
			return NoReadMailList;
		}
		#region 接続/開放処理
		/// <summary>
		/// Closes the open POP connection and clears the list and the log box. It does nothing when
		/// no POP client exists.
		/// </summary>
		private void button2_Click( object sender, System.EventArgs e ){	if( PopClient == null ){	return;
			}
			PopClient.Close();
			PopClient = null;
			this.listView1.Items.Clear();
			this.textBox1.Clear();
			this.statusBarPanel3.Text="切断";
		}
		/// <summary>
		/// Each call creates a new Form2 owned by this form, so several can be open at once.
		/// </summary>
		public void b3_Click(){	//メッセージフォームの表示
			frm2=new Form2();frm2.Owner=this;
			//フォームの表示
			frm2.Show();
		}
		#endregion
		#region メール受信 メッセージイベント
		/// <summary>
		/// Attached only around the ReadBody calls. ReadBody blocks the message loop until it
		/// returns, so Refresh is what repaints the progress text "read / total" right away.
		/// </summary>
		private void MailData_DataReceive( object sender, DataReceiveArgs e ){	MailData data = (MailData)sender;
			statusBarPanel1.Text="受信中 "+ e.ReadLength + " / " + data.Length;
			statusStrip1.Refresh();
		}

		//Imap受信クライアント
		private void ImapClient_MessageReceive( object sender, MessageArgs e ){	//もし非同期呼び出しが必要なら
			// When the event is raised on another thread, Invoke re-enters the handler on the UI
			// thread before the log box is touched. Incoming protocol text is appended in blue;
			// the send handlers append in red.
			if( this.InvokeRequired ){	this.Invoke( new MessageReceiveHandler( ImapClient_MessageReceive ), new object[]{ sender, e } );	return;
			}//クライアント側からの送信メッセージ、サーバー側からの返信メッセージを
			//イベントから受け取りRichTextBoxに表示
			this.richTextBox1.SelectionColor = Color.Blue;
			this.richTextBox1.AppendText( e.Message );
			richTextBox1.Focus();
			this.richTextBox1.Refresh();
		}
		private void ImapClient_MessageSend( object sender, MessageArgs e ){	//もし非同期呼び出しが必要なら
			if( this.InvokeRequired ){	this.Invoke( new MessageSendHandler( ImapClient_MessageSend ), new object[]{ sender, e } );	return;
			}//クライアント側からの送信メッセージ、サーバー側からの返信メッセージを
			//イベントから受け取りRichTextBoxに表示
			this.richTextBox1.SelectionColor = Color.Red;
			this.richTextBox1.AppendText( e.Message );
			richTextBox1.Focus();
			this.richTextBox1.Refresh();
		}
		//POP受信クライアント
		private void PopClient_MessageReceive( object sender, MessageArgs e ){	//もし非同期呼び出しが必要なら
			// POP counterpart of the IMAP handlers above, with the same colours and the same
			// marshalling to the UI thread.
			if( this.InvokeRequired ){	this.Invoke( new MessageReceiveHandler( PopClient_MessageReceive ), new object[]{ sender, e } );	return;
			}//クライアント側からの送信メッセージ、サーバー側からの返信メッセージを
			//イベントから受け取りRichTextBoxに表示
			this.richTextBox1.SelectionColor = Color.Blue;
			this.richTextBox1.AppendText( e.Message );
			richTextBox1.Focus();
			this.richTextBox1.Refresh();
		}
		private void PopClient_MessageSend( object sender, MessageArgs e ){	//もし非同期呼び出しが必要なら
			if( this.InvokeRequired ){	this.Invoke( new MessageSendHandler( PopClient_MessageSend ), new object[]{ sender, e } );	return;
			}//クライアント側からの送信メッセージ、サーバー側からの返信メッセージを
			//イベントから受け取りRichTextBoxに表示
			this.richTextBox1.SelectionColor = Color.Red;
			this.richTextBox1.AppendText( e.Message );
			richTextBox1.Focus();
			this.richTextBox1.Refresh();
		}
		//SSLで通信を行った時にイベントが発生。
		//サーバーから送られてきた証明書が信頼できる物かチェックするよ。
		private void PopClient_CertificateValidation( object sender, CertificateValidationArgs e ){	//証明書にエラーが無い時はここには来ません。
			//証明書に問題が有るので通信を止める
			e.Cancel = true;
		}
		/// <summary>
		/// Setting this applies a new settings array in receiveData's layout. If the marked account
		/// changed, it also saves the old account's histories and loads the new account's. The
		/// account list is read again first so that selected_setting reflects the latest marker.
		/// </summary>
		public string[] ReceiveData {
			get{	return this.receiveData;
			}
			set{	statusBarPanel1.Text="";
				//設定の再読み込みはこのクラスに保管されているデータを更新して行う
				string dataPath= Application.LocalUserAppDataPath;
				// Example: with "a" active and the list now marking "b&", old_setting becomes "a".
				// Both lists are then written to aReceive.txt and aSend.txt, cleared, and refilled
				// from bReceive.txt and bSend.txt.
				old_setting = selected_setting;
				if(System.IO.File.Exists(dataPath+"\\account_list.txt")){	//アカウント一覧の読み込み
					String[] cnv=System.IO.File.ReadAllLines(dataPath+"\\account_list.txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
					String[] accounts = new String[cnv.Length];
					// Here every line is decrypted, including blank ones, so each line of the file
					// must hold valid ciphertext.
					for(int i=0;i<cnv.Length;i++){	//復号化
						accounts[i]=Form1.DecryptString(cnv[i],password);
					}
					//現在の選択されているアカウントは何?
					for(int i=0;i<accounts.Length;i++){
						if(0<=accounts[i].IndexOf("&")){
							selected_setting=accounts[i].Substring(0,accounts[i].Length-1);
						}
					}
				}
				if(old_setting==selected_setting)
					old_setting="";
				this.Text="たしかめーる♪おたすけ花子（・ω＜） "+ selected_setting;
				receiveData = value;
				statusBarPanel1.Text="";
				server=receiveData[0];
				server_type=0;
				if(receiveData[1]=="imap"){	server_type=1;
				}
				use_rssl=false;
				use_rtls=false;
				if(receiveData[2]=="SSL"){	use_rssl=true;
				}
				if(receiveData[2]=="TLS"){	use_rtls=true;
				}
				Port=int.Parse(receiveData[3]);
				smtpServer=receiveData[4];
				use_sssl=false;
				use_stls=false;
				if(receiveData[5]=="SSL"){	use_sssl=true;
				}
				if(receiveData[5]=="TLS"){	use_stls=true;
				}
				smtpPort=int.Parse(receiveData[6]);
				if(receiveData[7]=="use"){	use_certification=true;
				}
				if(receiveData[7]!="use"){	use_certification=false;
				}
				ID=receiveData[8];
				pass=receiveData[9];
				sender=receiveData[10];
				txtAddress.Text=server;
				txtPassword.Text=pass;
				txtUserID.Text=ID;
				txSMTP.Text=smtpServer;
				txPort.Text=Port+"";
				txsmtpPort.Text=smtpPort+"";
				txSender.Text=sender;
				//アカウント切替が行われた場合は、前のアカウントの履歴を保存し、新しいアカウントの履歴を読み込む。
				if(old_setting!=""){	String str="";
					foreach(ListViewItem item in listView1.Items){	foreach(ListViewItem.ListViewSubItem subItem in item.SubItems){	String s1=""; String s2="";String s3=subItem.Text;bool c=false;
							for(int i=0;i<=s3.Length;i++){	if(i<s3.Length){	s1="";s1=s3.Substring(i,1);if(s1==","){	c=true;s1="_";}s2+=s1;}
							}if(s3==""||subItem==null){		c=true;s2="";}
							if(c==false)	str+=subItem.Text+",";
							else			str+=s2+			",";
						}	str=str.Substring(0,str.Length-1);str+=",";
					}	str=str.Replace(",\n","\n");
					String encrypted="";
					// An empty list writes an empty file. The readers detect the empty file and do
					// not try to decrypt it.
					if(str!="")	encrypted=Form1.EncryptString(str,password);
					StreamWriter strWrite=new StreamWriter(dataPath+"\\"+	old_setting	+"Receive.txt", false, System.Text.Encoding.GetEncoding("shift_jis"));
					strWrite.Write(encrypted);
					strWrite.Close();
					listView1.Items.Clear();//履歴を消す
					str="";
					foreach(ListViewItem item in listView2.Items){	foreach(ListViewItem.ListViewSubItem subItem in item.SubItems){	String s1=""; String s2="";String s3=subItem.Text;bool c=false;
							for(int i=0;i<=s3.Length;i++){	if(i<s3.Length){	s1="";s1=s3.Substring(i,1);if(s1==","){	c=true;s1="_";}s2+=s1;}
							}if(s3==""||subItem==null){		c=true;s2="";}
							if(c==false)	str+=subItem.Text+",";
							else			str+=s2+			",";
						}	str=str.Substring(0,str.Length-1);str+=",";
					}	str=str.Replace(",\n","\n");
					encrypted="";
					if(str!="")	encrypted=Form1.EncryptString(str,password);
					strWrite=new StreamWriter(dataPath+"\\"+	old_setting	+"Send.txt", false, System.Text.Encoding.GetEncoding("shift_jis"));
					strWrite.Write(encrypted);
					strWrite.Close();
					listView2.Items.Clear();
					// A fresh array keeps the old account's UIDs out of the new account's record,
					// and uid_cnt starts again at 0.
					UID_REC=new String[10000];//受信履歴
					uid_cnt=0;
					// Same parsing as the constructor's history loading. A change to the file
					// format has to be made in both readers and in both writers.
					if(System.IO.File.Exists(dataPath+"\\"+selected_setting+"Receive.txt")){	StreamReader stream = new StreamReader(dataPath+"\\"+selected_setting+"Receive.txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
						String stored = stream.ReadToEnd();
						String history="";
						if(stored!="")	history=Form1.DecryptString(stored, password);
						stream.Close();
						int KANMA=0;
						str="";
						String id="";
						String from="";
						String subject="";
						String html="";
						String attachment="";
						int length=history.Length;
						for(int i=0;i<=length;i++){	if(i<length){	str=history.Substring(i,1);}
							if(str=="," || i==length){	if(KANMA==4){	ListViewItem temp=new ListViewItem();temp.Text=id;temp.SubItems.Add(from);temp.SubItems.Add(subject);temp.SubItems.Add(html);temp.SubItems.Add(attachment);listView1.Items.Add(temp);
									UID_REC[uid_cnt]=attachment;
									uid_cnt++;KANMA=0;id="";from="";subject="";html="";attachment="";
								}else		KANMA++;
							}else{	if(KANMA==0){	id+=str;}
								if(KANMA==1){	from+=str;}
								if(KANMA==2){	subject+=str;}
								if(KANMA==3){	html+=str;}
								if(KANMA==4){	attachment+=str;}
							}
						}
					}
					if(System.IO.File.Exists(dataPath+"\\"+selected_setting+"Send.txt")){	StreamReader stream = new StreamReader(dataPath+"\\"+selected_setting+"Send.txt",System.Text.Encoding.GetEncoding("Shift_JIS"));
						String stored = stream.ReadToEnd();
						String history="";
						if(stored.Length>0)	history=Form1.DecryptString(stored, password);
						stream.Close();
						int KANMA=0;
						str="";
						String id="";
						String from="";
						String to="";
						String cc="";
						String bcc="";
						String subject="";
						String html="";
						String attachment="";
						String passed="";
						int length=history.Length;
						for(int i=0;i<=length;i++){	if(i<length){	str=history.Substring(i,1);}
							if(str=="," || i==length){	if(KANMA==8){	ListViewItem temp=new ListViewItem();temp.Text=id;temp.SubItems.Add(from);temp.SubItems.Add(to);temp.SubItems.Add(cc);temp.SubItems.Add(bcc);temp.SubItems.Add(subject);temp.SubItems.Add(html);temp.SubItems.Add(attachment);temp.SubItems.Add(passed);
									if(id=="" && from=="" && to=="" && cc=="" && bcc=="" && subject=="" && html=="" && attachment=="" && passed==""){}else	listView2.Items.Add(temp);KANMA=0;id="";from="";to="";cc="";bcc="";subject="";html="";attachment="";passed="";
								}else		KANMA++;
							}else{	if(KANMA==0){	id+=		str;}
								if(KANMA==1){	from+=	str;}
								if(KANMA==2){	to+=		str;}
								if(KANMA==3){	cc+=		str;}
								if(KANMA==4){	bcc+=	str;}
								if(KANMA==5){	subject+=str;}
								if(KANMA==6){	html+=	str;}
								if(KANMA==7){	attachment+=str;}
								if(KANMA==8){	passed+=str;}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Appends one row to listView2 from slots 1 to 9. Slot 0 must be an integer, or int.Parse
		/// throws before the row is added.
		/// </summary>
		public string[] ReceiveData2 {
			get{	return this.receiveData2;}
			set{	receiveData2 = value;
				int count=int.Parse(receiveData2[0]);
				ListViewItem temp=new ListViewItem();
				temp.Text=receiveData2[1];
				temp.SubItems.Add(receiveData2[2]);
				temp.SubItems.Add(receiveData2[3]);
				temp.SubItems.Add(receiveData2[4]);
				temp.SubItems.Add(receiveData2[5]);
				temp.SubItems.Add(receiveData2[6]);
				temp.SubItems.Add(receiveData2[7]);
				temp.SubItems.Add(receiveData2[8]);
				temp.SubItems.Add(receiveData2[9]);
				listView2.Items.Add(temp);
			}
		}
		/// <summary>
		/// A plain accessor; unlike ReceiveData, its setter changes nothing else.
		/// </summary>
		public string[] ReceiveDatafwre {
			get{	return this.receiveDatafwre;}
			set{	receiveDatafwre = value;
			}
		}
		/// <summary>
		/// frm3 is assigned only by the settings menu handler, so that menu must have been opened
		/// first or this throws NullReferenceException.
		/// </summary>
		void send_tou_frm3() {
			frm3.SendData="Penguin";
		}
		#endregion
		#region テキストボックス変更イベント
		/// <summary>
		/// These handlers copy the hidden boxes back into their fields. The code sets those boxes
		/// itself, so the handlers keep the fields equal to the values just assigned.
		/// </summary>
		private void txtAddress_TextChanged( object sender, EventArgs e ){	server=txtAddress.Text;
		}
		/// <summary>
		/// int.Parse throws FormatException on any text that is not a whole number, including an
		/// empty box.
		/// </summary>
		private void txPort_TextChanged( object sender, EventArgs e ){	Port=int.Parse(txPort.Text);
		}
		private void txtUserID_TextChanged( object sender, EventArgs e ){	ID=txtUserID.Text;
		}
		private void txtPassword_TextChanged( object sender, EventArgs e ){	pass=txtPassword.Text;
		}
		private void txSMTP_TextChanged( object sender, EventArgs e ){	smtpServer=txSMTP.Text;
		}
		private void txsmtpPort_TextChanged( object sender, EventArgs e ){	smtpPort=int.Parse(txsmtpPort.Text);
		}
		private void txSender_TextChanged( object sender, EventArgs e ){	sender=txSender.Text;
		}
		#endregion
		#region リストビュー対応
		/// <summary>
		/// Opens the selected received mail in a Form6. It connects, finds the mail on the server
		/// by the row's UID, downloads the body if only the headers are loaded, picks a plain body
		/// and an HTML body, and lists the attachments. Form6 receives the date (receiveData1),
		/// From (2), Subject (3), plain text (4), HTML or multipart text (5), attachment list (6)
		/// and UID (7).
		/// </summary>
		private void listView1_DoubleClick_1( object sender, EventArgs e ){	//選択リストアイテムの取得
			// A row must be selected; column 4 holds the UID.
			string uid = listView1.Items[listView1.SelectedItems[0].Index].SubItems[4].Text;
			//POP or IMAP
			if (server_type == 0){	//受信サーバログオン用ID/パスワードをセット
				if( PopClient != null ){	return;
				}
				BasicPopLogon logon = new BasicPopLogon( txtUserID.Text, txtPassword.Text );
				//PopClientオブジェクトを作成
				PopClient = new PopClient( logon, txtAddress.Text, Port );
				//イベント
				PopClient.MessageReceive += new MessageReceiveHandler( PopClient_MessageReceive );
				PopClient.MessageSend += new MessageSendHandler( PopClient_MessageSend );
				if( use_rssl){	PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}if( use_rtls){	PopClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
				}
				//メールサーバーと接続
				if(!PopClient.Connect()){	//接続失敗
					this.statusBarPanel3.Text="接続失敗";
					PopClient.Close();
					PopClient=null;
				}else{	//接続成功
					this.statusBarPanel3.Text="接続成功";
					if(PopClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
					}int n=0;int r=0;bool FOUND=false;MailData[] DataList = PopClient.MailDatas;n=DataList.Length;
					for(int j=0;j<DataList.Length;j++){	if(FOUND==false){	Application.DoEvents();
							MailData data = DataList[DataList.Length - j - 1];
							string id=data.UID;
							if(uid==id){	r=j;FOUND=true;break;}}
					}r=n-r-1;
					if(!FOUND){	MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						PopClient.KeepAlive=false;
						PopClient.Close();
						PopClient=null;
						this.statusBarPanel3.Text="切断";
						return;
					}
					MailData mailData = DataList[ r ];
					listView3.Items.Add( new MailItem( mailData ) );
					if( mailData.DataStream == null ){	//ヘッダーだけしか読んでいない場合にはここでメールデータを取得する
						mailData.BodyDataReceive += new DataReceiveHandler( MailData_DataReceive );
						bool result = mailData.ReadBody();
						mailData.BodyDataReceive -= new DataReceiveHandler( MailData_DataReceive );
						if( !result ){	PopClient.KeepAlive=false;PopClient.Close();PopClient=null;this.statusBarPanel3.Text="切断";return;
						}
					}
					// Parts are collected only for multipart mail. For any other type, mailBody
					// keeps PartCollection.Count null slots, and an empty array leads to the
					// single-body branch below.
					MailReader reader=new MailReader( mailData.DataStream, false );
					string[] mailBody = new string[reader.PartCollection.Count];
					string[] contentuses = new string[reader.PartCollection.Count];
					if(reader.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.MultiPart){	//マルチパートの場合は各パートを取り出す
						for(int i=0; i < reader.PartCollection.Count ; i++){	mailBody[i] = reader.PartCollection[i].MainText;
							contentuses[i]= reader.PartCollection[i].HeaderCollection["Content-Type"];
						}
					}
					String att = "";
					// Each attachment adds one line "name   (size byte)" ending in CRLF.
					if(reader.FileCount != 0){	foreach( DRADETEC.Reader.File file in reader.FileCollection){	att = att+file.FileName+"   ("+file.FileSize+"byte)\r\n";
						}
					}frm6=new Form6();
					frm6.Owner=this;//親フォームの設定
					// The date comes from the library's Date header parser and is formatted as
					// yyyy/MM/dd HH:mm.
					frm6.receiveData1 = (new DRADETEC.Reader.Header.DateTime(reader)).Value.ToString( "yyyy/MM/dd HH:mm" );
					frm6.receiveData0 = "";
					string contentuse= reader.HeaderCollection["Content-Type"];
					// Header substrings that route a body either to receiveData5 (the first five
					// entries, with multipart/related listed twice) or to receiveData4 (seven
					// entries, including the three multipart types). IgnoreWidth makes full-width
					// and half-width forms compare equal, but the match is case-sensitive.
					string[] MIMEkind = new string[10];String[] PLAINkind = new string[10];MIMEkind[0]="multipart/mixed";MIMEkind[1]="multipart/alternative";MIMEkind[2]="multipart/related";MIMEkind[3]="text/html";MIMEkind[4]="multipart/related";PLAINkind[0]="text/plain";PLAINkind[1]="text/csv";PLAINkind[2]="text/css";PLAINkind[3]="text/javascript";PLAINkind[4]="multipart/alternative";PLAINkind[5]="multipart/related";PLAINkind[6]="multipart/mixed";
					int pos = 0;System.Globalization.CompareInfo compare = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
					frm6.receiveData4="";
					frm6.receiveData5="";
					// Single-body mail: if the Content-Type header is missing, IndexOf throws on
					// null and the whole text becomes the plain body. Otherwise the two loops run
					// independently, so a multipart/alternative header puts MainText into both
					// receiveData5 and receiveData4.
					if(mailBody.Length==0){	bool kijyutsudekinai=false;try{	pos = compare.IndexOf(contentuse,MIMEkind[0],System.Globalization.CompareOptions.IgnoreWidth);}catch{	kijyutsudekinai=true;
							frm6.receiveData4 = reader.MainText;
						}if(kijyutsudekinai==false){	for(int i=0;i<5;i++){	pos = compare.IndexOf(contentuse,MIMEkind[i],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){	frm6.receiveData5 = reader.MainText;}
								}for(int i=0;i<7;i++){	pos = compare.IndexOf(contentuse,PLAINkind[i],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){	frm6.receiveData4 = reader.MainText;}
								}
							}
					}else{	for(int i=0; i < mailBody.Length ; i++){
								for(int j=0;j<5;j++){	pos = compare.IndexOf(contentuses[i],MIMEkind[j],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){	frm6.receiveData5 = mailBody[i];}
								}
								for(int j=0;j<4;j++){	pos = compare.IndexOf(contentuses[i],PLAINkind[j],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){	frm6.receiveData4 = mailBody[i];}
								}
							}
					}frm6.receiveData2 = reader.HeaderCollection["From"];
					frm6.receiveData3 = reader.HeaderCollection["Subject"];
					frm6.receiveData6 = att;
					frm6.receiveData7 = uid;
					frm6.Show();
					// The connection is closed only while the receive menu shows its idle caption;
					// during a receive run the client is left as it is.
					if(受信rToolStripMenuItem.Text=="受信(&r)"){	PopClient.KeepAlive = false;
						//切断処理
						PopClient.Close();
						PopClient=null;
					}
					this.textBox1.Clear();
					this.statusBarPanel3.Text="切断";
				}
			}else{	BasicImapLogon logon = new BasicImapLogon( ID, pass );
				//ImapClientオブジェクトを作成
				ImapClient = new ImapClient( logon, txtAddress.Text, Port );
				//イベント
				ImapClient.MessageReceive += new MessageReceiveHandler( ImapClient_MessageReceive );
				ImapClient.MessageSend += new MessageSendHandler( ImapClient_MessageSend );
				if( use_rssl){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}if( use_rtls){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
				}
				// The IMAP branch logs on with the ID and pass fields and does not test for an
				// existing client before connecting.
				if(!ImapClient.Connect()){	//接続失敗
					this.statusBarPanel3.Text="接続失敗";
					ImapClient.Close();
					ImapClient=null;
				}else{	//接続成功
					this.statusBarPanel3.Text="接続成功";
					if(ImapClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
					}int n=0;int r=0;bool FOUND=false;Mailbox[] mailboxes = ImapClient.GetMailBox();
					int s=0;
					for(int i=0;i<mailboxes.Length;i++){	if(mailboxes[i].Name.ToLower()=="inbox"){	s=i;
						}
					}
					IMailData[] DataList = mailboxes[s].MailDatas;n=DataList.Length;
					for(int j=0;j<DataList.Length;j++){	if(FOUND==false){	Application.DoEvents();
							IMailData data = DataList[DataList.Length - j - 1];
							string id=data.UID;
							if(uid==id){	r=j;FOUND=true;break;}}
					}r=n-r-1;
					if(!FOUND){	MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						ImapClient.KeepAlive=false;
						ImapClient.Close();
						ImapClient=null;
						this.statusBarPanel3.Text="切断";
						return;
					}
					IMailData mailData = DataList[ r ];
					listView3.Items.Add( new IMailItem( mailData ) );
					if( mailData.DataStream == null ){	//ヘッダーだけしか読んでいない場合にはここでメールデータを取得する
						mailData.BodyDataReceive += new DataReceiveHandler( MailData_DataReceive );
						bool result = mailData.ReadBody();
						mailData.BodyDataReceive -= new DataReceiveHandler( MailData_DataReceive );
						if( !result ){	ImapClient.KeepAlive=false;ImapClient.Close();ImapClient=null;this.statusBarPanel3.Text="切断";return;
						}
					}int pos = 0;
					String decodedPath = Application.LocalUserAppDataPath;
					String streamPath= Application.LocalUserAppDataPath;
					bool decodeed=false;
					MailReader reader;
					string[] mailBody;
					string[] contentuses;
					string[] defaultTextBody;
					// The library reader is tried on the raw stream first. If it throws, the catch
					// rebuilds the mail through two files in the data folder and splits its parts
					// by hand.
					try{	reader=new MailReader( mailData.DataStream, false );
						n = reader.PartCollection.Count;
						mailBody = new string[n];
						contentuses = new string[n];
						defaultTextBody = new string[10];
						if(reader.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.MultiPart){	//マルチパートの場合は各パートを取り出す
							for(int i=0; i < n ; i++){	mailBody[i] = reader.PartCollection[i].MainText;
								contentuses[i]= reader.PartCollection[i].HeaderCollection["Content-Type"];
							}
						}
					}catch{	//読めなかったメールは=0Aを改行に置き換えてファイル経由で読み直す
						decodeed=true;
						// The raw mail bytes are written to Imap_stream.dat and read back as
						// Shift_JIS text.
						byte[] w = new byte[mailData.Length];
						mailData.DataStream.Read(w,0,w.Length);
						streamPath+="\\Imap_stream.dat";
						System.IO.File.WriteAllBytes(streamPath,w);
						StreamReader stream = new StreamReader(streamPath,System.Text.Encoding.GetEncoding("Shift_JIS"));
						String mailText = stream.ReadToEnd();
						stream.Close();
						System.Globalization.CompareInfo compare2 = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
						// Each "=0A", in any letter case, is replaced by CRLF, one occurrence per
						// pass, until none remain. The result is saved as decode_stream.dat and
						// parsed again from that file.
						pos = compare2.IndexOf(mailText,"=0A",System.Globalization.CompareOptions.OrdinalIgnoreCase);
						if(pos>=0){	do{	string before=mailText.Substring(0,pos);
								string after=mailText.Substring(pos+3);
								mailText=before+"\r\n"+after;
								pos = compare2.IndexOf(mailText,"=0A",System.Globalization.CompareOptions.OrdinalIgnoreCase);
							}while(pos>=0);
						}
						decodedPath+="\\decode_stream.dat";
						StreamWriter writer = new StreamWriter(decodedPath, false, System.Text.Encoding.GetEncoding("shift_jis"));
						writer.Write(mailText);
						writer.Close();
						reader=new MailReader( decodedPath, false );
						n = reader.PartCollection.Count;
						mailBody = new string[n];
						contentuses = new string[n];
						defaultTextBody = new string[10];
						String part="";
						StreamReader decodedFile = new StreamReader(decodedPath, System.Text.Encoding.Default);
						string line;
						//区切り行ごとにパートを分ける
						int j=0;while((line=decodedFile.ReadLine())!=null){	pos = compare2.IndexOf(line,"----=_NextPart_",System.Globalization.CompareOptions.OrdinalIgnoreCase);
							if(pos>=0){	defaultTextBody[j]=part;
								part="";
								j++;
							}else{	part+=line+"\r\n";
							}
						}defaultTextBody[j]=part;
						decodedFile.Close();
						// Part i is taken from segment i+2. When the header's boundary parameter
						// line also contains the marker, segments 0 and 1 are header text and
						// segment 2 is the first part.
						if(reader.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.MultiPart){	for(int i=0; i < n ; i++){	mailBody[i] = decode_printable(defaultTextBody[i+2]);
								System.Globalization.CompareInfo compare3 = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
								// Reads the part's own Content-Type: the 13 characters of
								// "Content-Type:" are skipped, 30 characters are taken, and the
								// text is cut at the first ";". Example: "Content-Type:
								// text/plain; charset=..." gives " text/plain" with its leading
								// space. The part needs 30 characters after the name and a ";"
								// among them, or Substring throws.
								int typePos = compare3.IndexOf(mailBody[i],"Content-Type",System.Globalization.CompareOptions.OrdinalIgnoreCase);
								contentuses[i]=mailBody[i].Substring(typePos+13,30);
								typePos = compare3.IndexOf(contentuses[i],";",System.Globalization.CompareOptions.OrdinalIgnoreCase);
								contentuses[i]=contentuses[i].Substring(0,typePos);
							}
						}
					}
					String att = "";
					if(reader.FileCount != 0){	foreach( DRADETEC.Reader.File file in reader.FileCollection){	att = att+file.FileName+"   ("+file.FileSize+"byte)\r\n";
						}
					}frm6=new Form6();
					frm6.Owner=this;//親フォームの設定
					frm6.receiveData1 = (new DRADETEC.Reader.Header.DateTime(reader)).Value.ToString( "yyyy/MM/dd HH:mm" );
					frm6.receiveData0 = "";
					string contentuse= reader.HeaderCollection["Content-Type"];
					string[] MIMEkind = new string[10];String[] PLAINkind = new string[10];MIMEkind[0]="multipart/mixed";MIMEkind[1]="multipart/alternative";MIMEkind[2]="multipart/related";MIMEkind[3]="text/html";MIMEkind[4]="multipart/related";PLAINkind[0]="text/plain";PLAINkind[1]="text/csv";PLAINkind[2]="text/css";PLAINkind[3]="text/javascript";PLAINkind[4]="multipart/alternative";PLAINkind[5]="multipart/related";PLAINkind[6]="multipart/mixed";
					pos = 0;System.Globalization.CompareInfo compare = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
					frm6.receiveData4="";
					frm6.receiveData5="";
					if(mailBody.Length==0){	bool kijyutsudekinai=false;try{	pos = compare.IndexOf(contentuse,MIMEkind[0],System.Globalization.CompareOptions.IgnoreWidth);}catch{	kijyutsudekinai=true;
							frm6.receiveData4 = reader.MainText;
						}
						if(kijyutsudekinai==false){	for(int i=0;i<5;i++){	pos = compare.IndexOf(contentuse,MIMEkind[i],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){	frm6.receiveData5=reader.MainText;}
								}for(int i=0;i<7;i++){	pos = compare.IndexOf(contentuse,PLAINkind[i],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){	frm6.receiveData4=reader.MainText;}
								}
							}
					}else{	for(int i=0; i < mailBody.Length ; i++){
							for(int j=0;j<5;j++){	pos = compare.IndexOf(contentuses[i],MIMEkind[j],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){
										frm6.receiveData5=mailBody[i];
									}
							}
							for(int j=0;j<4;j++){	pos = compare.IndexOf(contentuses[i],PLAINkind[j],System.Globalization.CompareOptions.IgnoreWidth);
									if(pos>=0){
										// When the fallback path was taken, the plain part also
										// goes through decode_printable before it is shown.
										if(decodeed==false){	frm6.receiveData4=mailBody[i];
										}else{	frm6.receiveData4=decode_printable(mailBody[i]);
										}
									}
							}
						}
					}frm6.receiveData2 = reader.HeaderCollection["From"];
					frm6.receiveData3 = reader.HeaderCollection["Subject"];
					frm6.receiveData6 = att;
					frm6.receiveData7 = uid;
					frm6.Show();
					if(受信rToolStripMenuItem.Text=="受信(&r)"){	ImapClient.KeepAlive = false;
						//切断処理
						ImapClient.Close();
						ImapClient=null;
					}
					this.textBox1.Clear();
					this.statusBarPanel3.Text="切断";
					// In the normal path decodedPath still names the data folder itself, and
					// File.Exists is false for a folder. The temporary files are therefore deleted
					// only after the fallback has run.
					if(System.IO.File.Exists(decodedPath)){	System.IO.File.Delete(decodedPath);
						System.IO.File.Delete(streamPath);
					}
				}
			}
		}
		#endregion
		//読み取り専用属性をフォルダ以下すべてから外す
		public static void RemoveReadonlyAttribute(DirectoryInfo dirInfo){	if((dirInfo.Attributes & FileAttributes.ReadOnly)==FileAttributes.ReadOnly)
				dirInfo.Attributes=FileAttributes.Normal;
			// Setting Normal also drops any other attributes, such as Hidden, from a read-only
			// entry; entries that are not read-only keep theirs. The flags are cleared so that the
			// later Delete(true) calls can remove the files.
			foreach(FileInfo fileInfo in dirInfo.GetFiles()){	if((fileInfo.Attributes & FileAttributes.ReadOnly)==FileAttributes.ReadOnly)
					fileInfo.Attributes=FileAttributes.Normal;
			}
			// The recursion reaches subfolders at any depth.
			foreach(DirectoryInfo subDir in dirInfo.GetDirectories()){	RemoveReadonlyAttribute(subDir);
			}
		}
		//フォルダ部分を含まない単独のファイル名かどうか
		private static bool IsPlainFileName(string name){	if(name==null)	return true;
			// A null name counts as plain. "." and ".." are refused because they name folders. On
			// Windows GetInvalidFileNameChars already includes both path separators, and "/" is
			// checked once more. Example: "..\a.txt" fails on the backslash, while "report.pdf"
			// passes.
			if(name=="." || name=="..")	return false;
			return name.IndexOfAny(Path.GetInvalidFileNameChars())<0 && name.IndexOf(Path.AltDirectorySeparatorChar)<0;
		}
		//終了時に履歴を保存して作業フォルダを消す
		private void Form1_FormClosed(object sender, FormClosedEventArgs e){	SplashForm splash=new SplashForm();
			Application.DoEvents();
			this.Visible=false;
			String received="";
			foreach(ListViewItem item in listView1.Items){	splash.ProgressMsg1=item.Index+"/"+listView1.Items.Count;
				splash.Refresh();
				foreach(ListViewItem.ListViewSubItem subItem in item.SubItems){	String s1=""; String s2="";String s3=subItem.Text;bool c=false;
					for(int i=0;i<=s3.Length;i++){	if(i<s3.Length){	s1="";s1=s3.Substring(i,1);if(s1==","){	c=true;s1="_";}s2+=s1;}
					}if(s3==""||subItem==null){		c=true;s2="";}
					if(c==false)	received+=subItem.Text+",";
					else			received+=s2+			",";
				}	received=received.Substring(0,received.Length-1);received+=",";
			}	received=received.Replace(",\n","\n");
			// Unlike the save during an account switch, an empty list is encrypted here as well.
			// The result is a non-empty ciphertext that decrypts to an empty string, so the next
			// start loads no rows.
			received=Form1.EncryptString(received,password);
			string dataPath=Application.LocalUserAppDataPath;
			if(selected_setting!=""){	StreamWriter strWrite=new StreamWriter(dataPath+"\\"+selected_setting+"Receive.txt", false, System.Text.Encoding.GetEncoding("shift_jis"));
				strWrite.Write(received);
				strWrite.Close();
			}
			String sent="";
			foreach(ListViewItem item in listView2.Items){	splash.ProgressMsg1=item.Index+"/"+listView2.Items.Count;
				splash.Refresh();
				foreach(ListViewItem.ListViewSubItem subItem in item.SubItems){	String s1=""; String s2="";String s3=subItem.Text;bool c=false;
					for(int i=0;i<=s3.Length;i++){	if(i<s3.Length){	s1="";s1=s3.Substring(i,1);if(s1==","){	c=true;s1="_";}s2+=s1;}
					}if(s3==""||subItem==null){		c=true;s2="";}
					if(c==false)	sent+=subItem.Text+",";
					else			sent+=s2+			",";
				}	sent=sent.Substring(0,sent.Length-1);sent+=",";
			}	sent=sent.Replace(",\n","\n");
			sent=Form1.EncryptString(sent,password);
			if(selected_setting!=""){	StreamWriter strWrite=new StreamWriter(dataPath+"\\"+selected_setting+"Send.txt", false, System.Text.Encoding.GetEncoding("shift_jis"));
				strWrite.Write(sent);
				strWrite.Close();
			}
			// fw and re are deleted, after their read-only flags are cleared, on every close that
			// gets this far, so nothing stored in them survives a restart.
			if(Directory.Exists(dataPath+"\\fw")){	DirectoryInfo dirInfo=new DirectoryInfo(dataPath+"\\fw");
				RemoveReadonlyAttribute(dirInfo);
				dirInfo.Delete(true);
			}
			if(Directory.Exists(dataPath+"\\re")){	DirectoryInfo dirInfo=new DirectoryInfo(dataPath+"\\re");
				RemoveReadonlyAttribute(dirInfo);
				dirInfo.Delete(true);
			}
			splash.Close();
			splash.Dispose();
		}
		private void aToolStripMenuItem_Click(object sender, EventArgs e){	frm7=new Form7();
			frm7.Owner=this;
			frm7.Show();
		}
		/// <summary>
		/// The menu toggles between its idle caption 受信(&amp;r) and 停止(&amp;t). Because the loop
		/// below calls Application.DoEvents, a second click re-enters this handler, takes the else
		/// branch, sets terminate and restores the caption. The running loop then closes its
		/// connection at its next pass.
		/// </summary>
		private void 受信rToolStripMenuItem_Click(object sender, EventArgs e){	statusBarPanel3.Text="";
			statusBarPanel1.Text="";
			// The host name set when no config file exists blocks receiving here.
			if(server=="dummy_pop.aaa.co.jp"){	MessageBox.Show("必要な設定がなされていません。メールの操作はできないです。（ＴＡＴ）");
			}else{	//受信中にもう一度押されたら停止
				if(受信rToolStripMenuItem.Text=="受信(&r)"){	受信rToolStripMenuItem.Text="停止(&t)";
					terminate=false;
				}else{	受信rToolStripMenuItem.Text="受信(&r)";
					terminate=true;
				}
				if(terminate){	受信rToolStripMenuItem.Text="受信(&r)";
				}else{	if(server_type==0){	BasicPopLogon logon = new BasicPopLogon( txtUserID.Text, txtPassword.Text );
						PopClient = new PopClient( logon, txtAddress.Text, Port );
						PopClient.MessageReceive += new MessageReceiveHandler( PopClient_MessageReceive );
						PopClient.MessageSend += new MessageSendHandler( PopClient_MessageSend );
						if( use_rssl){	PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
						}if( use_rtls){	PopClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
						}
						if(!PopClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
							PopClient.Close();
							PopClient=null;
							受信rToolStripMenuItem.Text="受信(&r)";
							terminate=false;
						}else{	this.statusBarPanel3.Text="接続成功";
							if(PopClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
							}
							bool received=false;
							MailData[] DataList = PopClient.MailDatas;
							// Mails are walked newest first, and each pass checks for a stop
							// request before it does anything else.
							for(int i=0;i<DataList.Length;i++){	if(terminate){	PopClient.Close();
									PopClient=null;
									this.textBox1.Clear();
									this.statusBarPanel3.Text="切断";
									受信rToolStripMenuItem.Text="受信(&r)";
									terminate=false;
									return;
								}
								statusBarPanel1.Text="受信数  "+(i+1)+" / "+DataList.Length;
								Application.DoEvents();
								MailData data = DataList[DataList.Length - i - 1];
								string uid=data.UID;
								bool FOUND=false;
								// A mail counts as new when no listView1 row carries its UID in
								// column 4; the whole list is scanned for every mail.
								for(int j=0;j<listView1.Items.Count;j++){	Application.DoEvents();
									string id=listView1.Items[j].SubItems[4].Text;
									if(uid==id){	FOUND=true;}
								}
								if(!FOUND){	UID_REC[uid_cnt]=uid;
									uid_cnt++;
									ListViewItem item=new MailItem( data );
									listView1.Items.Add(item);
									//日付順の位置に並べ替える
									string newText=listView1.Items[listView1.Items.Count-1].SubItems[0].Text;
									DateTime newDate;
									if(DateTime.TryParse(newText,out newDate)){	newDate=DateTime.Parse(listView1.Items[listView1.Items.Count-1].SubItems[0].Text);
									}else		newDate=DateTime.Parse("2000/1/1");
									bool inserted=false;
									for(int k=0;k<listView1.Items.Count;k++){	if(!inserted){	DateTime date1=DateTime.Parse(listView1.Items[k].SubItems[0].Text);
											if(date1<newDate){	DateTime date2=DateTime.Parse(listView1.Items[k+1].SubItems[0].Text);
												if(date2<=date1 || listView1.Items[k+1]==item){	listView1.Items.Remove(listView1.Items[listView1.Items.Count-1]);
													listView1.Items.Insert(k,item);
													inserted=true;
													listView1.Refresh();
												}
											}
										}
									}
									received=true;
								}
							}
							this.statusBarPanel3.Text="受信完了";
							if(!received){	MessageBox.Show("新着メールはありません");
							}
							// The cleanup and the caption reset run only when the client reports
							// KeepAlive; otherwise the client object stays assigned and the
							// caption stays on 停止.
							if(PopClient.KeepAlive){	PopClient.KeepAlive=false;
								PopClient.Close();
								PopClient=null;
								this.textBox1.Clear();
								this.statusBarPanel3.Text="切断";
								受信rToolStripMenuItem.Text="受信(&r)";
								terminate=false;
							}
						}
					}else{	BasicImapLogon logon = new BasicImapLogon( ID, pass );
						// IMAP receiving mirrors the POP loop. It uses the same inbox choice as
						// NoReadImapMails and logs on with the ID and pass fields.
						ImapClient = new ImapClient( logon, txtAddress.Text, Port );
						ImapClient.MessageReceive += new MessageReceiveHandler( ImapClient_MessageReceive );
						ImapClient.MessageSend += new MessageSendHandler( ImapClient_MessageSend );
						if( use_rssl){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
						}if( use_rtls){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
						}
						if(!ImapClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
							ImapClient.Close();
							ImapClient=null;
							受信rToolStripMenuItem.Text="受信(&r)";
							terminate=false;
						}else{	this.statusBarPanel3.Text="接続成功";
							if(ImapClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
							}
							bool received=false;
							Mailbox[] mailboxes = ImapClient.GetMailBox();
							int s=0;
							for(int i=0;i<mailboxes.Length;i++){	if(mailboxes[i].Name.ToLower()=="inbox"){	s=i;
								}
							}
							IMailData[] DataList = mailboxes[s].MailDatas;
							for(int i=0;i<DataList.Length;i++){	if(terminate){	ImapClient.KeepAlive=false;
									ImapClient.Close();
									ImapClient=null;
									this.textBox1.Clear();
									this.statusBarPanel3.Text="切断";
									受信rToolStripMenuItem.Text="受信(&r)";
									terminate=false;
									return;
								}
								statusBarPanel1.Text="受信数  "+(i+1)+" / "+DataList.Length;
								Application.DoEvents();
								IMailData data = DataList[DataList.Length - i - 1];
								string uid=data.UID;
								bool FOUND=false;
								for(int j=0;j<listView1.Items.Count;j++){	Application.DoEvents();
									string id=listView1.Items[j].SubItems[4].Text;
									if(uid==id){	FOUND=true;}
								}
								if(!FOUND){	UID_REC[uid_cnt]=uid;
									uid_cnt++;
									ListViewItem item=new IMailItem( data );
									listView1.Items.Add(item);
									//日付順の位置に並べ替える
									string newText=listView1.Items[listView1.Items.Count-1].SubItems[0].Text;
									DateTime newDate;
									if(DateTime.TryParse(newText,out newDate)){	newDate=DateTime.Parse(listView1.Items[listView1.Items.Count-1].SubItems[0].Text);
									}else		newDate=DateTime.Parse("2000/1/1");
									bool inserted=false;
									for(int k=0;k<listView1.Items.Count;k++){	if(!inserted){	DateTime date1=DateTime.Parse(listView1.Items[k].SubItems[0].Text);
											if(date1<newDate){	DateTime date2=DateTime.Parse(listView1.Items[k+1].SubItems[0].Text);
												if(date2<=date1 || listView1.Items[k+1]==item){	listView1.Items.Remove(listView1.Items[listView1.Items.Count-1]);
													listView1.Items.Insert(k,item);
													inserted=true;
													listView1.Refresh();
												}
											}
										}
									}
									received=true;
								}
							}
							this.statusBarPanel3.Text="受信完了";
							if(!received){	MessageBox.Show("新着メールはありません");
							}
							if(ImapClient.KeepAlive){	ImapClient.KeepAlive=false;
								ImapClient.Close();
								ImapClient=null;
								this.textBox1.Clear();
								this.statusBarPanel3.Text="切断";
								受信rToolStripMenuItem.Text="受信(&r)";
								terminate=false;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Shows the send form first, passes it receiveDatafwre when that array exists, then sets
		/// every slot to an empty string. A later plain click therefore hands over only blanks
		/// unless the slots are filled again.
		/// </summary>
		public void 送信sToolStripMenuItem_Click(object sender, System.EventArgs e){	frm2=new Form2();
			frm2.Owner=this;
			frm2.Show();
			//転送・未送信メールのデータを渡す
			if(receiveDatafwre!=null){	frm2.ReceiveDatafwre=receiveDatafwre; }
			//渡したら消す
			if(receiveDatafwre!=null){	for(int i=0;i<receiveDatafwre.Length;i++)receiveDatafwre[i]=""; }
		}
		/// <summary>
		/// Creates a new Form3 on each click and keeps it in frm3, which send_tou_frm3 relies on.
		/// </summary>
		private void 設定cToolStripMenuItem_Click(object sender, EventArgs e){	frm3=new Form3();
			frm3.Owner=this;
			frm3.Show();
		}
		/// <summary>
		/// On tab 0 it deletes the selected received mail on the server and from listView1; on tab
		/// 1 it deletes the selected sent mail's local data folder and its row. Any other tab, or
		/// no selection, does nothing.
		/// </summary>
		private void 削除dToolStripMenuItem_Click(object sender, EventArgs e){	int tab=tabControl1.SelectedIndex;
			//受信メールの削除
			if(tab==0 && listView1.SelectedItems.Count>0){	int index=listView1.SelectedItems[0].Index;
				string uid=listView1.Items[index].SubItems[4].Text;
				if(server_type==0){	if( PopClient != null ){	return;
					}
					BasicPopLogon logon = new BasicPopLogon( txtUserID.Text, txtPassword.Text );
					PopClient = new PopClient( logon, txtAddress.Text, Port );
					PopClient.MessageReceive += new MessageReceiveHandler( PopClient_MessageReceive );
					PopClient.MessageSend += new MessageSendHandler( PopClient_MessageSend );
					if( use_rssl){	PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
					}if( use_rtls){	PopClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
					}
					if(!PopClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
						PopClient.Close();
						PopClient=null;
						return;
					}
					this.statusBarPanel3.Text="接続成功";
					if(PopClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
					}
					MailData[] DataList = PopClient.MailDatas;
					bool FOUND=false;
					// Newest first. Delete is called on the mail with the row's UID; if none
					// matches, the row is removed anyway and the user is told.
					for(int i=0;i<DataList.Length;i++){	if(!FOUND){	Application.DoEvents();
							MailData data = DataList[DataList.Length - i - 1];
							string id=data.UID;
							if(uid==id){	data.Delete();
								listView1.Items.Remove(listView1.Items[index]);
								FOUND=true;
							}
						}
					}
					if(!FOUND){	listView1.Items.Remove(listView1.Items[index]);
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
					}
					PopClient.KeepAlive=false;
					PopClient.Close();
					PopClient=null;
					this.textBox1.Clear();
					this.statusBarPanel3.Text="切断";
				}else{	BasicImapLogon logon = new BasicImapLogon( ID, pass );
					ImapClient = new ImapClient( logon, txtAddress.Text, Port );
					ImapClient.MessageReceive += new MessageReceiveHandler( ImapClient_MessageReceive );
					ImapClient.MessageSend += new MessageSendHandler( ImapClient_MessageSend );
					if( use_rssl){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
					}if( use_rtls){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
					}
					if(!ImapClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
						ImapClient.Close();
						ImapClient=null;
						return;
					}
					this.statusBarPanel3.Text="接続成功";
					if(ImapClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
					}
					Mailbox[] mailboxes = ImapClient.GetMailBox();
					int s=0;
					for(int i=0;i<mailboxes.Length;i++){	if(mailboxes[i].Name.ToLower()=="inbox"){	s=i;
						}
					}
					IMailData[] DataList = mailboxes[s].MailDatas;
					bool FOUND=false;
					for(int i=0;i<DataList.Length;i++){	if(!FOUND){	Application.DoEvents();
							IMailData data = DataList[DataList.Length - i - 1];
							string id=data.UID;
							if(uid==id){	data.Delete();
								listView1.Items.Remove(listView1.Items[index]);
								FOUND=true;
							}
						}
					}
					if(!FOUND){	listView1.Items.Remove(listView1.Items[index]);
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
					}
					ImapClient.KeepAlive=false;
					ImapClient.Close();
					ImapClient=null;
					this.textBox1.Clear();
					this.statusBarPanel3.Text="切断";
				}
			}
			//送信メールの削除
			if(tab==1 && listView2.SelectedItems.Count>0){	string date=listView2.Items[listView2.SelectedItems[0].Index].SubItems[0].Text;
				string folder="";
				string dataPath=Application.LocalUserAppDataPath;
				// The folder name is the row's column-0 text with "/" and ":" turned into "_", so
				// yyyy/MM/dd HH:mm becomes yyyy_MM_dd HH_mm. The folder sits in
				// <account>_mail_data under the data path.
				for(int i=0;i<date.Length;i++){	string s1=date.Substring(i,1);
					if(s1=="/" || s1==":"){	s1="_";
						folder+=s1;
					}else		folder+=s1;
				}
				dataPath=dataPath+"\\"+selected_setting+"_mail_data\\"+folder;
				// Read-only flags are cleared first so that the recursive delete succeeds. If the
				// folder is missing, the row is still removed.
				if(Directory.Exists(dataPath)){	DirectoryInfo dirInfo=new DirectoryInfo(dataPath);
					RemoveReadonlyAttribute(dirInfo);
					dirInfo.Delete(true);
				}
				listView2.Items.Remove(listView2.Items[listView2.SelectedItems[0].Index]);
			}
		}
		/// <summary>
		/// Removes the listView1 rows whose UID the server no longer lists.
		/// </summary>
		private void 履歴の更新mToolStripMenuItem_Click(object sender, EventArgs e){	if(server=="dummy_pop.aaa.co.jp"){	MessageBox.Show("必要な設定がなされていません。");
			}else{	//サーバーに無くなったメールを履歴から外す
				// The last row's UID is captured before anything is removed. The loop stops right
				// after the first row carrying that UID, which is earlier than the end if another
				// row shares it.
				string lastUid="";
				if(listView1.Items.Count>0)	lastUid=listView1.Items[listView1.Items.Count-1].SubItems[4].Text;
				bool last=false;
				if(server_type==0){	BasicPopLogon logon = new BasicPopLogon( txtUserID.Text, txtPassword.Text );
					PopClient = new PopClient( logon, txtAddress.Text, Port );
					PopClient.MessageReceive += new MessageReceiveHandler( PopClient_MessageReceive );
					PopClient.MessageSend += new MessageSendHandler( PopClient_MessageSend );
					if( use_rssl){	PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
					}if( use_rtls){	PopClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
					}
					if(!PopClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
						PopClient.Close();
						PopClient=null;
					}else{	this.statusBarPanel3.Text="接続成功";
						if(PopClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
						}
						SplashForm splash=new SplashForm();
						splash.Show();
						splash.Refresh();
						// The same splash delay as at start-up but without the sleep, so it lasts
						// only as long as pumping events once per file in the Windows folder.
						string[] files = System.IO.Directory.GetFiles("C:\\Windows");
						foreach (string file in files){	splash.ProgressMsg = "読み込み中……";
							splash.ProgressMsg1 = "（・Ａ・）";
							Application.DoEvents();
						}
						splash.ProgressMsg="履歴のメンテナンス中…時間は履歴の数に比例します。";
						MailData[] DataList = PopClient.MailDatas;
						for(int i=0;i<listView1.Items.Count;i++){	splash.ProgressMsg1=i+"/"+listView1.Items.Count;
							string uid=listView1.Items[i].SubItems[4].Text;
							if(lastUid==uid){	last=true;
							}
							bool FOUND=false;
							for(int j=0;j<DataList.Length;j++){	if(!FOUND){	Application.DoEvents();
									MailData data = DataList[DataList.Length - j - 1];
									string id=data.UID;
									if(uid==id){	FOUND=true;
									}
								}
							}
							// i-- keeps the index on the row that moved into the removed row's
							// place. Example: for rows A,B,C with B gone from the server, B is
							// removed at i=1, i drops to 0, and the loop's increment brings it
							// back to 1, which now holds C.
							if(!FOUND){	listView1.Items.Remove(listView1.Items[i]);i--;
							}
							if(last){	break;
							}
						}
						PopClient.KeepAlive=false;
						PopClient.Close();
						PopClient=null;
						this.textBox1.Clear();
						this.statusBarPanel3.Text="切断";
						splash.Close();
						splash.Dispose();
						Activate();
					}
				}else{	BasicImapLogon logon = new BasicImapLogon( ID, pass );
					ImapClient = new ImapClient( logon, txtAddress.Text, Port );
					ImapClient.MessageReceive += new MessageReceiveHandler( ImapClient_MessageReceive );
					ImapClient.MessageSend += new MessageSendHandler( ImapClient_MessageSend );
					if( use_rssl){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
					}if( use_rtls){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
					}
					if(!ImapClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
						ImapClient.Close();
						ImapClient=null;
						受信rToolStripMenuItem.Text="受信(&r)";
						terminate=false;
					}else{	this.statusBarPanel3.Text="接続成功";
						if(ImapClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
						}
						SplashForm splash=new SplashForm();
						splash.Show();
						splash.Refresh();
						string[] files = System.IO.Directory.GetFiles("C:\\Windows");
						foreach (string file in files){	splash.ProgressMsg = "読み込み中……";
							splash.ProgressMsg1 = "（・Ａ・）";
							Application.DoEvents();
						}
						splash.ProgressMsg="履歴のメンテナンス中…時間は履歴の数に比例します。";
						Mailbox[] mailboxes = ImapClient.GetMailBox();
						int s=0;
						for(int j=0;j<mailboxes.Length;j++){	if(mailboxes[j].Name.ToLower()=="inbox"){	s=j;
							}
						}
						IMailData[] DataList = mailboxes[s].MailDatas;
						for(int i=0;i<listView1.Items.Count;i++){	splash.ProgressMsg1=i+"/"+listView1.Items.Count;
							string uid=listView1.Items[i].SubItems[4].Text;
							if(lastUid==uid){	last=true;
							}
							bool FOUND=false;
							for(int j=0;j<DataList.Length;j++){	if(!FOUND){	Application.DoEvents();
									IMailData data = DataList[DataList.Length - j - 1];
									string id=data.UID;
									if(uid==id){	FOUND=true;
									}
								}
							}
							if(!FOUND){	listView1.Items.Remove(listView1.Items[i]);i--;
							}
							if(last){	break;
							}
						}
						ImapClient.KeepAlive=false;
						ImapClient.Close();
						ImapClient=null;
						this.textBox1.Clear();
						this.statusBarPanel3.Text="切断";
						splash.Close();
						splash.Dispose();
						Activate();
					}
				}
			}
		}
		/// <summary>
		/// The relative help file name is resolved against the current working directory.
		/// </summary>
		private void ヘルプhToolStripMenuItem_Click(object sender, EventArgs e){	Process.Start("vallerex.chm");
		}
		//右クリックで添付ファイルを保存する
		private void listView1_MouseClick_1(object sender, MouseEventArgs e){	if(e.Button==MouseButtons.Right){	if(server_type==0){	listView3.Items.Clear();
					if(listView1.SelectedItems.Count>0){	string uid = listView1.Items[listView1.SelectedItems[0].Index].SubItems[4].Text;
						if( PopClient != null ){	return;
						}
						BasicPopLogon logon = new BasicPopLogon( txtUserID.Text, txtPassword.Text );
						PopClient = new PopClient( logon, txtAddress.Text, Port );
						if( use_rssl){	PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
						}if( use_rtls){	PopClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
						}
						if(!PopClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
							PopClient.Close();
							PopClient=null;
							return;
						}
						this.statusBarPanel3.Text="接続成功";
						if(PopClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
						}
						int n=0;int r=0;bool FOUND=false;MailData[] DataList = PopClient.MailDatas;n=DataList.Length;
						for(int j=0;j<DataList.Length;j++){	if(FOUND==false){	Application.DoEvents();
								MailData data = DataList[DataList.Length - j - 1];
								string id=data.UID;
								if(uid==id){	r=j;FOUND=true;break;}}
						}r=n-r-1;
						if(!FOUND){	MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
							PopClient.KeepAlive=false;
							PopClient.Close();
							PopClient=null;
							this.statusBarPanel3.Text="切断";
							return;
						}
						MailData mailData = DataList[ r ];
						listView3.Items.Add( new MailItem( mailData ) );
						if( mailData.DataStream == null ){	mailData.BodyDataReceive += new DataReceiveHandler( MailData_DataReceive );
							bool result = mailData.ReadBody();
							mailData.BodyDataReceive -= new DataReceiveHandler( MailData_DataReceive );
							if( !result ){	PopClient.KeepAlive=false;PopClient.Close();PopClient=null;this.statusBarPanel3.Text="切断";return;
							}
						}
						MailReader reader=new MailReader( mailData.DataStream, false );
						if(reader.FileCount==0){	MessageBox.Show("添付ファイルはありません");
							PopClient.KeepAlive=false;
							PopClient.Close();
							PopClient=null;
							this.textBox1.Clear();
							this.statusBarPanel3.Text="切断";
							return;
						}
						string initialDir=Application.LocalUserAppDataPath;
						int cnt=0;
						// cnt follows the foreach position, so FileCollection[cnt] is the same
						// attachment as file. Names that fail IsPlainFileName are reported and
						// skipped, so an attachment name cannot lead outside the chosen folder.
						foreach( DRADETEC.Reader.File file in reader.FileCollection){	if(!IsPlainFileName(file.FileName) || !IsPlainFileName(reader.FileCollection[cnt].FileName)){	MessageBox.Show("添付ファイル名に使用できない文字が含まれているため保存できません: "+file.FileName);
								cnt++;continue;
							}
							// FilterIndex counts from 1, so 2 selects the all-files filter.
							saveFileDialog1.Filter="HTMLファイル(*.html;*.htm)|*.html;*.htm|すべてのファイル(*.*)|*.* ";
							saveFileDialog1.FilterIndex=2;
							saveFileDialog1.Title="保存先を選択してください";
							saveFileDialog1.OverwritePrompt=true;
							saveFileDialog1.CheckPathExists=true;
							saveFileDialog1.FileName=reader.FileCollection[cnt].FileName;
							saveFileDialog1.InitialDirectory=initialDir;
							if(saveFileDialog1.ShowDialog()==DialogResult.OK){	string dir=Path.GetDirectoryName(saveFileDialog1.FileName);
								string saveDir=Path.GetDirectoryName(saveFileDialog1.FileName);
								string saveName=Path.GetFileName(saveFileDialog1.FileName);
								// The next dialog opens in the folder used last.
								initialDir=saveDir;
								if(reader.FileCollection[cnt].FileName!=saveName){	//別名で保存する場合は一時フォルダに保存して名前を変える
									// FileSave takes a folder and, as the Copy below expects,
									// writes the file under its attachment name. A fresh random
									// temp folder keeps that intermediate file apart, and the copy
									// overwrites the chosen target, which the dialog's overwrite
									// prompt has already confirmed.
									dir=Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
									Directory.CreateDirectory(dir);
									file.FileSave(dir);
									System.IO.File.Copy(dir+"\\"+reader.FileCollection[cnt].FileName,saveDir+"\\"+saveName,true);
									Directory.Delete(dir,true);
								}else{	file.FileSave(dir);
								}
							}
							cnt++;
						}
					}
				}else{	listView3.Items.Clear();
					if(listView1.SelectedItems.Count>0){	string uid = listView1.Items[listView1.SelectedItems[0].Index].SubItems[4].Text;
						if( ImapClient != null ){	return;
						}
						BasicImapLogon logon = new BasicImapLogon( txtUserID.Text, txtPassword.Text );
						ImapClient = new ImapClient( logon, txtAddress.Text, Port );
						if( use_rssl){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
						}if( use_rtls){	ImapClient.AuthenticationProtocol = AuthenticationProtocols.StartTLS;
						}
						if(!ImapClient.Connect()){	this.statusBarPanel3.Text="接続失敗";
							ImapClient.Close();
							ImapClient=null;
							return;
						}
						this.statusBarPanel3.Text="接続成功";
						if(ImapClient.IsEncrypted){	this.statusBarPanel3.Text += " (通信は暗号化されています)";
						}
						int n=0;int r=0;bool FOUND=false;Mailbox[] mailboxes = ImapClient.GetMailBox();
						int s=0;
						for(int j=0;j<mailboxes.Length;j++){	if(mailboxes[j].Name.ToLower()=="inbox"){	s=j;
							}
						}
						IMailData[] DataList = mailboxes[s].MailDatas;n=DataList.Length;
						for(int j=0;j<DataList.Length;j++){	if(FOUND==false){	Application.DoEvents();
								IMailData data = DataList[DataList.Length - j - 1];
								string id=data.UID;
								if(uid==id){	r=j;FOUND=true;}}
						}r=n-r-1;
						if(!FOUND){	MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
							ImapClient.KeepAlive=false;
							ImapClient.Close();
							ImapClient=null;
							this.statusBarPanel3.Text="切断";
							return;
						}
						IMailData mailData = DataList[ r ];
						listView3.Items.Add( new IMailItem( mailData ) );
						if( mailData.DataStream == null ){	mailData.BodyDataReceive += new DataReceiveHandler( MailData_DataReceive );
							bool result = mailData.ReadBody();
							mailData.BodyDataReceive -= new DataReceiveHandler( MailData_DataReceive );
							if( !result ){	ImapClient.KeepAlive=false;ImapClient.Close();ImapClient=null;this.statusBarPanel3.Text="切断";return;
							}
						}
						String decodedPath = Application.LocalUserAppDataPath;
						String streamPath= Application.LocalUserAppDataPath;
						MailReader reader;
						// The same fallback as the double-click handler, but without the manual
						// part split, because only the attachments are needed here.
						try{	reader=new MailReader( mailData.DataStream, false );
						}catch{	//読めなかったメールは=0Aを改行に置き換えてファイル経由で読み直す
							byte[] w = new byte[mailData.DataStream.Length];
							mailData.DataStream.Read(w,0,w.Length);
							streamPath+="\\Imap_stream.dat";
							System.IO.File.WriteAllBytes(streamPath,w);
							StreamReader stream = new StreamReader(streamPath,System.Text.Encoding.GetEncoding("Shift_JIS"));
							String mailText = stream.ReadToEnd();
							stream.Close();
							System.Globalization.CompareInfo compare2 = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
							int pos = compare2.IndexOf(mailText,"=0A",System.Globalization.CompareOptions.OrdinalIgnoreCase);
							if(pos>=0){	do{	string before=mailText.Substring(0,pos);
									string after=mailText.Substring(pos+3);
									mailText=before+"\r\n"+after;
									pos = compare2.IndexOf(mailText,"=0A",System.Globalization.CompareOptions.OrdinalIgnoreCase);
								}while(pos>=0);
							}
							decodedPath+="\\decode_stream.dat";
							StreamWriter writer = new StreamWriter(decodedPath, false, System.Text.Encoding.GetEncoding("shift_jis"));
							writer.Write(mailText);
							writer.Close();
							reader=new MailReader( decodedPath, false );
						}
						// The temporary files are deleted once parsing is done. In the normal path
						// decodedPath is the data folder, so nothing is deleted.
						if(System.IO.File.Exists(decodedPath)){	System.IO.File.Delete(decodedPath);
							System.IO.File.Delete(streamPath);
						}
						if(reader.FileCount==0){	MessageBox.Show("添付ファイルはありません");
							ImapClient.KeepAlive=false;
							ImapClient.Close();
							ImapClient=null;
							this.textBox1.Clear();
							this.statusBarPanel3.Text="切断";
							return;
						}
						string initialDir=Application.LocalUserAppDataPath;
						int cnt=0;
						foreach( DRADETEC.Reader.File file in reader.FileCollection){	if(!IsPlainFileName(file.FileName) || !IsPlainFileName(reader.FileCollection[cnt].FileName)){	MessageBox.Show("添付ファイル名に使用できない文字が含まれているため保存できません: "+file.FileName);
								cnt++;continue;
							}
							saveFileDialog1.Filter="HTMLファイル(*.html;*.htm)|*.html;*.htm|すべてのファイル(*.*)|*.*";
							saveFileDialog1.FilterIndex=2;
							saveFileDialog1.Title="保存先を選択してください";
							saveFileDialog1.OverwritePrompt=true;
							saveFileDialog1.CheckPathExists=true;
							saveFileDialog1.FileName=reader.FileCollection[cnt].FileName;
							saveFileDialog1.InitialDirectory=initialDir;
							if(saveFileDialog1.ShowDialog()==DialogResult.OK){	string dir=Path.GetDirectoryName(saveFileDialog1.FileName);
								string saveDir=Path.GetDirectoryName(saveFileDialog1.FileName);
								string saveName=Path.GetFileName(saveFileDialog1.FileName);
								initialDir=saveDir;
								if(reader.FileCollection[cnt].FileName!=saveName){	//別名で保存する場合は一時フォルダに保存して名前を変える
									dir=Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
									Directory.CreateDirectory(dir);
									file.FileSave(dir);
									System.IO.File.Copy(dir+"\\"+reader.FileCollection[cnt].FileName,saveDir+"\\"+saveName,true);
									Directory.Delete(dir,true);
								}else{	file.FileSave(dir);
								}
							}
							cnt++;
						}
					}
				}
				// Closes the client for the current server type once the branch above has
				// finished.
				if(server_type==0){	PopClient.KeepAlive=false;
					PopClient.Close();
					PopClient=null;
					this.textBox1.Clear();
					this.statusBarPanel3.Text="切断";
				}else{	ImapClient.KeepAlive=false;
					ImapClient.Close();
					ImapClient=null;
					this.textBox1.Clear();
					this.statusBarPanel3.Text="切断";
				}
			}
		}
		//送信メールのダブルクリック：未送信なら送信画面、送信済みなら内容表示
		private void listView2_DoubleClick(object sender, EventArgs e){	string passed=listView2.Items[listView2.SelectedItems[0].Index].SubItems[0].Text;
			// Unsent mail: slot 0 gets "yet", slot 1 stays empty, and the row's columns
			// 5,2,3,4,1,7,8 fill slots 2 to 8. The send menu handler then hands these slots to a
			// new Form2 and blanks them, and the row is removed from the list.
			if(passed=="未送信"){	receiveDatafwre[0]="yet";
				receiveDatafwre[1]="";
				receiveDatafwre[2]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[5].Text;
				receiveDatafwre[3]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[2].Text;
				receiveDatafwre[4]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[3].Text;
				receiveDatafwre[5]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[4].Text;
				receiveDatafwre[6]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[1].Text;
				receiveDatafwre[7]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[7].Text;
				receiveDatafwre[8]=listView2.Items[listView2.SelectedItems[0].Index].SubItems[8].Text;
				this.送信sToolStripMenuItem_Click(sender,e);
				listView2.Items.RemoveAt(listView2.SelectedItems[0].Index);
			}else{	frm5=new Form5();
				frm5.Owner=this;
				frm5.receiveData1=listView2.Items[listView2.SelectedItems[0].Index].Text;
				frm5.receiveData2=listView2.Items[listView2.SelectedItems[0].Index].SubItems[1].Text;
				frm5.receiveData3=listView2.Items[listView2.SelectedItems[0].Index].SubItems[2].Text;
				frm5.receiveData4=listView2.Items[listView2.SelectedItems[0].Index].SubItems[3].Text;
				frm5.receiveData5=listView2.Items[listView2.SelectedItems[0].Index].SubItems[4].Text;
				frm5.receiveData6=listView2.Items[listView2.SelectedItems[0].Index].SubItems[5].Text;
				frm5.receiveData7=selected_setting;
				frm5.receiveData8=listView2.Items[listView2.SelectedItems[0].Index].SubItems[6].Text;
				frm5.receiveData9=listView2.Items[listView2.SelectedItems[0].Index].SubItems[7].Text;
				frm5.receiveData10=listView2.Items[listView2.SelectedItems[0].Index].SubItems[8].Text;
				frm5.Show();
			}
		}
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ){ if( disposing && components != null){ components.Dispose(); } base.Dispose( disposing ); }

/// <summary>
/// デザイナ サポートに必要なメソッドです。
/// この下のメソッドを、コードエディタで変更しないでください。
/// </summary>
private void InitializeComponent() {
	System.Windows.Forms.Label label1;
	System.Windows.Forms.Label label2;
	System.Windows.Forms.Label label3;
	System.Windows.Forms.Panel panel1;
	System.Windows.Forms.ColumnHeader columnHeader1;
	System.Windows.Forms.ColumnHeader columnHeader2;
	System.Windows.Forms.ColumnHeader columnHeader3;
	System.Windows.Forms.ColumnHeader columnHeader4;
	System.Windows.Forms.ColumnHeader columnHeader6;
	System.Windows.Forms.ColumnHeader columnHeader7;
	System.Windows.Forms.ColumnHeader columnHeader8;
	System.Windows.Forms.ColumnHeader columnHeader9;
	System.Windows.Forms.ColumnHeader columnHeader15;
	System.Windows.Forms.ColumnHeader columnHeader16;
	System.Windows.Forms.ColumnHeader columnHeader17;
	System.Windows.Forms.ColumnHeader columnHeader18;
	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
	this.label8 = new System.Windows.Forms.Label();
	this.textBox2 = new System.Windows.Forms.TextBox();
	this.label7 = new System.Windows.Forms.Label();
	this.txSender = new System.Windows.Forms.TextBox();
	this.label6 = new System.Windows.Forms.Label();
	this.txPort = new System.Windows.Forms.TextBox();
	this.label5 = new System.Windows.Forms.Label();
	this.txtAddress = new System.Windows.Forms.TextBox();
	this.label4 = new System.Windows.Forms.Label();
	this.txsmtpPort = new System.Windows.Forms.TextBox();
	this.txtPassword = new System.Windows.Forms.TextBox();
	this.txtUserID = new System.Windows.Forms.TextBox();
	this.txSMTP = new System.Windows.Forms.TextBox();
	this.menuStrip1 = new System.Windows.Forms.MenuStrip();
	this.送信sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.受信rToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.設定cToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.削除dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.aToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.履歴の更新mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.ヘルプhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.button2 = new System.Windows.Forms.Button();
	this.button5 = new System.Windows.Forms.Button();
	this.listView3 = new System.Windows.Forms.ListView();
	this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
	this.statusStrip1 = new System.Windows.Forms.StatusStrip();
	this.statusBarPanel1 = new System.Windows.Forms.ToolStripStatusLabel();
	this.statusBarPanel2 = new System.Windows.Forms.ToolStripStatusLabel();
	this.statusBarPanel3 = new System.Windows.Forms.ToolStripStatusLabel();
	this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
	this.tabControl1 = new System.Windows.Forms.TabControl();
	this.tabPage1 = new System.Windows.Forms.TabPage();
	this.textBox1 = new System.Windows.Forms.TextBox();
	this.richTextBox1 = new System.Windows.Forms.RichTextBox();
	this.listView1 = new System.Windows.Forms.ListView();
	this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
	this.tabPage3 = new System.Windows.Forms.TabPage();
	this.listView2 = new System.Windows.Forms.ListView();
	this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
	this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
	this.textBox3 = new System.Windows.Forms.TextBox();
	this.listView4 = new System.Windows.Forms.ListView();
	this.textBox4 = new System.Windows.Forms.TextBox();
	label1 = new System.Windows.Forms.Label();
	label2 = new System.Windows.Forms.Label();
	label3 = new System.Windows.Forms.Label();
	panel1 = new System.Windows.Forms.Panel();
	columnHeader1 = new System.Windows.Forms.ColumnHeader();
	columnHeader2 = new System.Windows.Forms.ColumnHeader();
	columnHeader3 = new System.Windows.Forms.ColumnHeader();
	columnHeader4 = new System.Windows.Forms.ColumnHeader();
	columnHeader6 = new System.Windows.Forms.ColumnHeader();
	columnHeader7 = new System.Windows.Forms.ColumnHeader();
	columnHeader8 = new System.Windows.Forms.ColumnHeader();
	columnHeader9 = new System.Windows.Forms.ColumnHeader();
	columnHeader15 = new System.Windows.Forms.ColumnHeader();
	columnHeader16 = new System.Windows.Forms.ColumnHeader();
	columnHeader17 = new System.Windows.Forms.ColumnHeader();
	columnHeader18 = new System.Windows.Forms.ColumnHeader();
	panel1.SuspendLayout();
	this.menuStrip1.SuspendLayout();
	this.statusStrip1.SuspendLayout();
	this.tabControl1.SuspendLayout();
	this.tabPage1.SuspendLayout();
	this.tabPage3.SuspendLayout();
	this.SuspendLayout();
	// 
	// label1
	// 
	label1.AutoSize = true;
	label1.Location = new System.Drawing.Point(519, 3);
	label1.Name = "label1";
	label1.Size = new System.Drawing.Size(87, 16);
	label1.TabIndex = 0;
	label1.Text = "受信サーバ";
	label1.Visible = false;
	// 
	// label2
	// 
	label2.AutoSize = true;
	label2.Location = new System.Drawing.Point(519, 57);
	label2.Name = "label2";
	label2.Size = new System.Drawing.Size(90, 16);
	label2.TabIndex = 1;
	label2.Text = "アカウント名";
	label2.Visible = false;
	// 
	// label3
	// 
	label3.AutoSize = true;
	label3.Location = new System.Drawing.Point(377, 117);
	label3.Name = "label3";
	label3.Size = new System.Drawing.Size(79, 16);
	label3.TabIndex = 2;
	label3.Text = "パスワード";
	label3.Visible = false;
	// 
	// panel1
	// 
	panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
	panel1.Controls.Add(this.label8);
	panel1.Controls.Add(this.textBox2);
	panel1.Controls.Add(this.label7);
	panel1.Controls.Add(this.txSender);
	panel1.Controls.Add(this.label6);
	panel1.Controls.Add(label1);
	panel1.Controls.Add(label2);
	panel1.Controls.Add(this.txPort);
	panel1.Controls.Add(this.label5);
	panel1.Controls.Add(label3);
	panel1.Controls.Add(this.txtAddress);
	panel1.Controls.Add(this.label4);
	panel1.Controls.Add(this.txsmtpPort);
	panel1.Controls.Add(this.txtPassword);
	panel1.Controls.Add(this.txtUserID);
	panel1.Controls.Add(this.txSMTP);
	panel1.Controls.Add(this.menuStrip1);
	panel1.Location = new System.Drawing.Point(0, 0);
	panel1.Name = "panel1";
	panel1.Size = new System.Drawing.Size(784, 107);
	panel1.TabIndex = 9;
	// 
	// label8
	// 
	this.label8.AutoSize = true;
	this.label8.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
	this.label8.Location = new System.Drawing.Point(478, 27);
	this.label8.Name = "label8";
	this.label8.Size = new System.Drawing.Size(52, 16);
	this.label8.TabIndex = 22;
	this.label8.Text = "label8";
	// 
	// textBox2
	// 
	this.textBox2.Location = new System.Drawing.Point(1022, 7);
	this.textBox2.Name = "textBox2";
	this.textBox2.Size = new System.Drawing.Size(130, 23);
	this.textBox2.TabIndex = 18;
	this.textBox2.Visible = false;
	// 
	// label7
	// 
	this.label7.AutoSize = true;
	this.label7.Location = new System.Drawing.Point(754, 57);
	this.label7.Name = "label7";
	this.label7.Size = new System.Drawing.Size(56, 16);
	this.label7.TabIndex = 17;
	this.label7.Text = "送信者";
	this.label7.Visible = false;
	// 
	// txSender
	// 
	this.txSender.Location = new System.Drawing.Point(847, 50);
	this.txSender.Name = "txSender";
	this.txSender.Size = new System.Drawing.Size(133, 23);
	this.txSender.TabIndex = 16;
	this.txSender.Visible = false;
	this.txSender.TextChanged += new System.EventHandler(this.txSender_TextChanged);
	// 
	// label6
	// 
	this.label6.AutoSize = true;
	this.label6.Location = new System.Drawing.Point(754, 30);
	this.label6.Name = "label6";
	this.label6.Size = new System.Drawing.Size(80, 16);
	this.label6.TabIndex = 15;
	this.label6.Text = "送信ポート";
	this.label6.Visible = false;
	// 
	// txPort
	// 
	this.txPort.Location = new System.Drawing.Point(615, 27);
	this.txPort.Name = "txPort";
	this.txPort.Size = new System.Drawing.Size(133, 23);
	this.txPort.TabIndex = 10;
	this.txPort.Visible = false;
	this.txPort.TextChanged += new System.EventHandler(this.txPort_TextChanged);
	// 
	// label5
	// 
	this.label5.AutoSize = true;
	this.label5.Location = new System.Drawing.Point(688, 3);
	this.label5.Name = "label5";
	this.label5.Size = new System.Drawing.Size(87, 16);
	this.label5.TabIndex = 14;
	this.label5.Text = "送信サーバ";
	this.label5.Visible = false;
	// 
	// txtAddress
	// 
	this.txtAddress.Location = new System.Drawing.Point(615, 3);
	this.txtAddress.Name = "txtAddress";
	this.txtAddress.Size = new System.Drawing.Size(133, 23);
	this.txtAddress.TabIndex = 3;
	this.txtAddress.Visible = false;
	this.txtAddress.TextChanged += new System.EventHandler(this.txtAddress_TextChanged);
	// 
	// label4
	// 
	this.label4.AutoSize = true;
	this.label4.Location = new System.Drawing.Point(519, 30);
	this.label4.Name = "label4";
	this.label4.Size = new System.Drawing.Size(80, 16);
	this.label4.TabIndex = 11;
	this.label4.Text = "受信ポート";
	this.label4.Visible = false;
	// 
	// txsmtpPort
	// 
	this.txsmtpPort.Location = new System.Drawing.Point(847, 23);
	this.txsmtpPort.Name = "txsmtpPort";
	this.txsmtpPort.Size = new System.Drawing.Size(133, 23);
	this.txsmtpPort.TabIndex = 13;
	this.txsmtpPort.Visible = false;
	this.txsmtpPort.TextChanged += new System.EventHandler(this.txsmtpPort_TextChanged);
	// 
	// txtPassword
	// 
	this.txtPassword.Location = new System.Drawing.Point(1022, 36);
	this.txtPassword.Name = "txtPassword";
	this.txtPassword.PasswordChar = '*';
	this.txtPassword.Size = new System.Drawing.Size(130, 23);
	this.txtPassword.TabIndex = 5;
	this.txtPassword.Visible = false;
	this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
	// 
	// txtUserID
	// 
	this.txtUserID.Location = new System.Drawing.Point(615, 51);
	this.txtUserID.Name = "txtUserID";
	this.txtUserID.Size = new System.Drawing.Size(133, 23);
	this.txtUserID.TabIndex = 4;
	this.txtUserID.Visible = false;
	this.txtUserID.TextChanged += new System.EventHandler(this.txtUserID_TextChanged);
	// 
	// txSMTP
	// 
	this.txSMTP.Location = new System.Drawing.Point(847, 0);
	this.txSMTP.Name = "txSMTP";
	this.txSMTP.Size = new System.Drawing.Size(133, 23);
	this.txSMTP.TabIndex = 12;
	this.txSMTP.Visible = false;
	this.txSMTP.TextChanged += new System.EventHandler(this.txSMTP_TextChanged);
	// 
	// menuStrip1
	// 
	this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.送信sToolStripMenuItem,
			this.受信rToolStripMenuItem,
			this.設定cToolStripMenuItem,
			this.削除dToolStripMenuItem,
			this.aToolStripMenuItem,
			this.履歴の更新mToolStripMenuItem,
			this.ヘルプhToolStripMenuItem});
	this.menuStrip1.Location = new System.Drawing.Point(0, 0);
	this.menuStrip1.Name = "menuStrip1";
	this.menuStrip1.Size = new System.Drawing.Size(784, 26);
	this.menuStrip1.TabIndex = 23;
	this.menuStrip1.Text = "menuStrip1";
	// 
	// 送信sToolStripMenuItem
	// 
	this.送信sToolStripMenuItem.Name = "送信sToolStripMenuItem";
	this.送信sToolStripMenuItem.Size = new System.Drawing.Size(60, 22);
	this.送信sToolStripMenuItem.Text = "送信(&s)";
	this.送信sToolStripMenuItem.Click += new System.EventHandler(this.送信sToolStripMenuItem_Click);
	// 
	// 受信rToolStripMenuItem
	// 
	this.受信rToolStripMenuItem.Name = "受信rToolStripMenuItem";
	this.受信rToolStripMenuItem.Size = new System.Drawing.Size(59, 22);
	this.受信rToolStripMenuItem.Text = "受信(&r)";
	this.受信rToolStripMenuItem.Click += new System.EventHandler(this.受信rToolStripMenuItem_Click);
	// 
	// 設定cToolStripMenuItem
	// 
	this.設定cToolStripMenuItem.Name = "設定cToolStripMenuItem";
	this.設定cToolStripMenuItem.Size = new System.Drawing.Size(60, 22);
	this.設定cToolStripMenuItem.Text = "設定(&c)";
	this.設定cToolStripMenuItem.Click += new System.EventHandler(this.設定cToolStripMenuItem_Click);
	// 
	// 削除dToolStripMenuItem
	// 
	this.削除dToolStripMenuItem.Name = "削除dToolStripMenuItem";
	this.削除dToolStripMenuItem.Size = new System.Drawing.Size(61, 22);
	this.削除dToolStripMenuItem.Text = "削除(d)";
	this.削除dToolStripMenuItem.Click += new System.EventHandler(this.削除dToolStripMenuItem_Click);
	// 
	// aToolStripMenuItem
	// 
	this.aToolStripMenuItem.Name = "aToolStripMenuItem";
	this.aToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
	this.aToolStripMenuItem.Text = "アドレス帳整理(&a)";
	this.aToolStripMenuItem.Click += new System.EventHandler(this.aToolStripMenuItem_Click);
	// 
	// 履歴の更新mToolStripMenuItem
	// 
	this.履歴の更新mToolStripMenuItem.Name = "履歴の更新mToolStripMenuItem";
	this.履歴の更新mToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
	this.履歴の更新mToolStripMenuItem.Text = "履歴の更新(&m)";
	this.履歴の更新mToolStripMenuItem.Click += new System.EventHandler(this.履歴の更新mToolStripMenuItem_Click);
	// 
	// ヘルプhToolStripMenuItem
	// 
	this.ヘルプhToolStripMenuItem.Name = "ヘルプhToolStripMenuItem";
	this.ヘルプhToolStripMenuItem.Size = new System.Drawing.Size(73, 22);
	this.ヘルプhToolStripMenuItem.Text = "ヘルプ(&h)";
	this.ヘルプhToolStripMenuItem.Click += new System.EventHandler(this.ヘルプhToolStripMenuItem_Click);
	// 
	// columnHeader1
	// 
	columnHeader1.Text = "日付";
	columnHeader1.Width = 93;
	// 
	// columnHeader2
	// 
	columnHeader2.Text = "差出人";
	columnHeader2.Width = 230;
	// 
	// columnHeader3
	// 
	columnHeader3.Text = "件名";
	columnHeader3.Width = 352;
	// 
	// columnHeader4
	// 
	columnHeader4.Text = "添付";
	columnHeader4.Width = 92;
	// 
	// columnHeader6
	// 
	columnHeader6.Text = "日付";
	columnHeader6.Width = 96;
	// 
	// columnHeader7
	// 
	columnHeader7.Text = "宛先";
	columnHeader7.Width = 137;
	// 
	// columnHeader8
	// 
	columnHeader8.Text = "件名";
	columnHeader8.Width = 207;
	// 
	// columnHeader9
	// 
	columnHeader9.Text = "本文";
	columnHeader9.Width = 332;
	// 
	// columnHeader15
	// 
	columnHeader15.Text = "日付";
	columnHeader15.Width = 50;
	// 
	// columnHeader16
	// 
	columnHeader16.Text = "宛先";
	// 
	// columnHeader17
	// 
	columnHeader17.DisplayIndex = 4;
	columnHeader17.Text = "件名";
	columnHeader17.Width = 125;
	// 
	// columnHeader18
	// 
	columnHeader18.DisplayIndex = 5;
	columnHeader18.Text = "本文";
	columnHeader18.Width = 155;
	// 
	// button2
	// 
	this.button2.Location = new System.Drawing.Point(143, 161);
	this.button2.Name = "button2";
	this.button2.Size = new System.Drawing.Size(102, 24);
	this.button2.TabIndex = 7;
	this.button2.Text = "切断";
	this.button2.UseVisualStyleBackColor = true;
	this.button2.Visible = false;
	this.button2.Click += new System.EventHandler(this.button2_Click);
	// 
	// button5
	// 
	this.button5.Location = new System.Drawing.Point(143, 191);
	this.button5.Name = "button5";
	this.button5.Size = new System.Drawing.Size(102, 20);
	this.button5.TabIndex = 19;
	this.button5.Text = "書き出し(&E)";
	this.button5.UseVisualStyleBackColor = true;
	this.button5.Visible = false;
	// 
	// listView3
	// 
	this.listView3.Anchor = System.Windows.Forms.AnchorStyles.None;
	this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader10,
			this.columnHeader11,
			this.columnHeader12,
			this.columnHeader13,
			this.columnHeader14});
	this.listView3.FullRowSelect = true;
	this.listView3.GridLines = true;
	this.listView3.Location = new System.Drawing.Point(143, 30);
	this.listView3.Name = "listView3";
	this.listView3.Size = new System.Drawing.Size(460, 46);
	this.listView3.TabIndex = 21;
	this.listView3.UseCompatibleStateImageBehavior = false;
	this.listView3.View = System.Windows.Forms.View.Details;
	this.listView3.Visible = false;
	// 
	// columnHeader10
	// 
	this.columnHeader10.Text = "日付";
	this.columnHeader10.Width = 55;
	// 
	// columnHeader11
	// 
	this.columnHeader11.Text = "差出人";
	this.columnHeader11.Width = 91;
	// 
	// columnHeader12
	// 
	this.columnHeader12.Text = "件名";
	this.columnHeader12.Width = 110;
	// 
	// columnHeader13
	// 
	this.columnHeader13.Text = "添付";
	this.columnHeader13.Width = 81;
	// 
	// columnHeader14
	// 
	this.columnHeader14.Text = "UID";
	this.columnHeader14.Width = 98;
	// 
	// statusStrip1
	// 
	this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusBarPanel1,
			this.statusBarPanel2,
			this.statusBarPanel3});
	this.statusStrip1.Location = new System.Drawing.Point(0, 540);
	this.statusStrip1.Name = "statusStrip1";
	this.statusStrip1.Size = new System.Drawing.Size(784, 22);
	this.statusStrip1.TabIndex = 12;
	this.statusStrip1.Text = "statusStrip1";
	// 
	// statusBarPanel1
	// 
	this.statusBarPanel1.AutoSize = false;
	this.statusBarPanel1.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
	this.statusBarPanel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
	this.statusBarPanel1.Name = "statusBarPanel1";
	this.statusBarPanel1.Size = new System.Drawing.Size(150, 17);
	this.statusBarPanel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	// 
	// statusBarPanel2
	// 
	this.statusBarPanel2.AutoSize = false;
	this.statusBarPanel2.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
	this.statusBarPanel2.Name = "statusBarPanel2";
	this.statusBarPanel2.Size = new System.Drawing.Size(250, 17);
	this.statusBarPanel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	// 
	// statusBarPanel3
	// 
	this.statusBarPanel3.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
	this.statusBarPanel3.Name = "statusBarPanel3";
	this.statusBarPanel3.Size = new System.Drawing.Size(369, 17);
	this.statusBarPanel3.Spring = true;
	this.statusBarPanel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	// 
	// saveFileDialog1
	// 
	this.saveFileDialog1.ShowHelp = true;
	// 
	// tabControl1
	// 
	this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
	this.tabControl1.Controls.Add(this.tabPage1);
	this.tabControl1.Controls.Add(this.tabPage3);
	this.tabControl1.Location = new System.Drawing.Point(0, 26);
	this.tabControl1.Multiline = true;
	this.tabControl1.Name = "tabControl1";
	this.tabControl1.SelectedIndex = 0;
	this.tabControl1.Size = new System.Drawing.Size(784, 511);
	this.tabControl1.TabIndex = 13;
	// 
	// tabPage1
	// 
	this.tabPage1.Controls.Add(this.button5);
	this.tabPage1.Controls.Add(this.listView3);
	this.tabPage1.Controls.Add(this.textBox1);
	this.tabPage1.Controls.Add(this.button2);
	this.tabPage1.Controls.Add(this.richTextBox1);
	this.tabPage1.Controls.Add(this.listView1);
	this.tabPage1.Location = new System.Drawing.Point(4, 26);
	this.tabPage1.Name = "tabPage1";
	this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
	this.tabPage1.Size = new System.Drawing.Size(776, 481);
	this.tabPage1.TabIndex = 0;
	this.tabPage1.Text = "受信メール";
	this.tabPage1.UseVisualStyleBackColor = true;
	// 
	// textBox1
	// 
	this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
	this.textBox1.Location = new System.Drawing.Point(6, 161);
	this.textBox1.Multiline = true;
	this.textBox1.Name = "textBox1";
	this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
	this.textBox1.Size = new System.Drawing.Size(131, 115);
	this.textBox1.TabIndex = 19;
	this.textBox1.Visible = false;
	// 
	// richTextBox1
	// 
	this.richTextBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
	this.richTextBox1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
	this.richTextBox1.Location = new System.Drawing.Point(6, 30);
	this.richTextBox1.Name = "richTextBox1";
	this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
	this.richTextBox1.Size = new System.Drawing.Size(131, 126);
	this.richTextBox1.TabIndex = 17;
	this.richTextBox1.Text = "";
	this.richTextBox1.Visible = false;
	this.richTextBox1.WordWrap = false;
	// 
	// listView1
	// 
	this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
	this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			columnHeader1,
			columnHeader2,
			columnHeader3,
			columnHeader4,
			this.columnHeader5});
	this.listView1.FullRowSelect = true;
	this.listView1.GridLines = true;
	this.listView1.Location = new System.Drawing.Point(1, 1);
	this.listView1.Name = "listView1";
	this.listView1.Size = new System.Drawing.Size(775, 480);
	this.listView1.TabIndex = 15;
	this.listView1.UseCompatibleStateImageBehavior = false;
	this.listView1.View = System.Windows.Forms.View.Details;
	this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick_1);
	this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick_1);
	// 
	// columnHeader5
	// 
	this.columnHeader5.Text = "UID";
	this.columnHeader5.Width = 5;
	// 
	// tabPage3
	// 
	this.tabPage3.Controls.Add(this.listView2);
	this.tabPage3.Controls.Add(this.textBox3);
	this.tabPage3.Controls.Add(this.listView4);
	this.tabPage3.Controls.Add(this.textBox4);
	this.tabPage3.Location = new System.Drawing.Point(4, 26);
	this.tabPage3.Name = "tabPage3";
	this.tabPage3.Size = new System.Drawing.Size(776, 481);
	this.tabPage3.TabIndex = 2;
	this.tabPage3.Text = "送信メール";
	this.tabPage3.UseVisualStyleBackColor = true;
	// 
	// listView2
	// 
	this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
	this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			columnHeader15,
			columnHeader16,
			columnHeader17,
			columnHeader18,
			this.columnHeader20,
			this.columnHeader19,
			this.columnHeader21,
			this.columnHeader22,
			this.columnHeader23});
	this.listView2.FullRowSelect = true;
	this.listView2.GridLines = true;
	this.listView2.Location = new System.Drawing.Point(-4, -1);
	this.listView2.Name = "listView2";
	this.listView2.Size = new System.Drawing.Size(780, 480);
	this.listView2.TabIndex = 23;
	this.listView2.UseCompatibleStateImageBehavior = false;
	this.listView2.View = System.Windows.Forms.View.Details;
	this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
	// 
	// columnHeader22
	// 
	this.columnHeader22.DisplayIndex = 2;
	this.columnHeader22.Text = "cc";
	// 
	// columnHeader23
	// 
	this.columnHeader23.DisplayIndex = 3;
	this.columnHeader23.Text = "bcc";
	// 
	// columnHeader20
	// 
	this.columnHeader20.DisplayIndex = 6;
	this.columnHeader20.Text = "html";
	this.columnHeader20.Width = 155;
	// 
	// columnHeader19
	// 
	this.columnHeader19.DisplayIndex = 7;
	this.columnHeader19.Text = "添付ファイル";
	// 
	// columnHeader21
	// 
	this.columnHeader21.DisplayIndex = 8;
	this.columnHeader21.Text = "警告";
	this.columnHeader21.Width = 44;
	// 
	// textBox3
	// 
	this.textBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
	this.textBox3.Location = new System.Drawing.Point(436, 173);
	this.textBox3.Multiline = true;
	this.textBox3.Name = "textBox3";
	this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Both;
	this.textBox3.Size = new System.Drawing.Size(246, 117);
	this.textBox3.TabIndex = 24;
	this.textBox3.Visible = false;
	// 
	// listView4
	// 
	this.listView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
	this.listView4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			columnHeader6,
			columnHeader7,
			columnHeader8,
			columnHeader9});
	this.listView4.FullRowSelect = true;
	this.listView4.GridLines = true;
	this.listView4.Location = new System.Drawing.Point(-1, -30);
	this.listView4.Name = "listView4";
	this.listView4.Size = new System.Drawing.Size(990, 588);
	this.listView4.TabIndex = 21;
	this.listView4.UseCompatibleStateImageBehavior = false;
	this.listView4.View = System.Windows.Forms.View.Details;
	this.listView4.Visible = false;
	// 
	// textBox4
	// 
	this.textBox4.Anchor = System.Windows.Forms.AnchorStyles.None;
	this.textBox4.Location = new System.Drawing.Point(476, 136);
	this.textBox4.Multiline = true;
	this.textBox4.Name = "textBox4";
	this.textBox4.ScrollBars = System.Windows.Forms.ScrollBars.Both;
	this.textBox4.Size = new System.Drawing.Size(246, 117);
	this.textBox4.TabIndex = 22;
	this.textBox4.Visible = false;
	// 
	// Form1
	// 
	this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.ClientSize = new System.Drawing.Size(784, 562);
	this.Controls.Add(this.tabControl1);
	this.Controls.Add(panel1);
	this.Controls.Add(this.statusStrip1);
	this.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	this.MainMenuStrip = this.menuStrip1;
	this.Margin = new System.Windows.Forms.Padding(4);
	this.Name = "Form1";
	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	this.Text = "たしかめーる♪おたすけ花子（・ω＜）";
	this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
	panel1.ResumeLayout(false);
	panel1.PerformLayout();
	this.menuStrip1.ResumeLayout(false);
	this.menuStrip1.PerformLayout();
	this.statusStrip1.ResumeLayout(false);
	this.statusStrip1.PerformLayout();
	this.tabControl1.ResumeLayout(false);
	this.tabPage1.ResumeLayout(false);
	this.tabPage1.PerformLayout();
	this.tabPage3.ResumeLayout(false);
	this.tabPage3.PerformLayout();
	this.ResumeLayout(false);
	this.PerformLayout();

}
	}
}
