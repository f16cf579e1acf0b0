/*
 * Shows one received mail in a form and lets the user save its attachments, or start a forward or
 * a reply that carries them. The constructor decrypts the account list and that account's settings
 * file from the user's local app-data folder, and takes the server, port, protocol and login from
 * them. Each button handler then opens a new POP or IMAP session and finds the message by the UID
 * held in a hidden text box. It parses the message, acts on its attachments and closes the session
 * before returning. The caller fills the receiveData properties before the form loads, because
 * Form6_Load copies them into the controls only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Security.Cryptography;
using System.Globalization;
using System.Net.NetworkInformation;
using DRADETEC.Net;
using MailReader = DRADETEC.Reader.MailReader;
using System.Resources;
using System.Web.Compilation;
using System.Web.Caching;
using System.Web.Security;

namespace vallerex
{
	public class Form6 : System.Windows.Forms.Form
	{
		public Form1 form1 = null;
		
		#region フィールド
		/// <summary>
		/// Holds the decrypted lines of config_&lt;account&gt;.txt, in file order. The constructor
		/// reads them by fixed position only.
		/// </summary>
		private string[] receiveData = null;
		private string receive_date0;
		private string receive_date1;
		private string receive_address;
		private string receive_subject;
		private string receive_body;
		private string receive_htmlbody;
		private string receive_attach;
		private string receive_id;

		private string server;
		private int Port;
		private string ID;
		private string pass;
		private string smtpServer;
		private int smtpPort;
		private string sender;
		private bool dradetec;
		private int server_type = 0;//0 = pop ; 1 = imap;
		private bool use_rssl = false;
		private bool use_rtls = false;
		private bool use_sssl = false;
		private bool use_stls = false;
		private bool use_certification = false;
		/// <summary>
		/// Passphrase for EncryptString and DecryptString. Every settings file read here must have
		/// been encrypted with this same value.
		/// </summary>
		private string password;
		/// <summary>
		/// Decrypted lines of account_list.txt. Empty lines stay empty and are not decrypted.
		/// </summary>
		private string[] account_lines = null;
		#endregion

		
		
		Form2 frm2;
		/// <summary>
		/// Non-null only while a handler holds a POP session. Each POP path checks it first and
		/// returns if it is set, and each normal exit sets it back to null.
		/// </summary>
		PopClient PopClient = null;
		ImapClient ImapClient = null;
		
		
		#region 暗号化コード
//暗号化（ファイルに保存するときに積極的に暗号化しないと、漏洩の恐れがあるとかないとか）
		public static string EncryptString(string sourceString, string password)
		{
			// RijndaelManagedオブジェクトを作成
			// デフォルトでCBC、PKCS7、256bit
			RijndaelManaged rijndael = new RijndaelManaged();
			//パスワードから共有キーと初期化ベクタを作成
			byte[] key, iv;
			// Derives the key and IV from the password with the cipher's own sizes. Key bytes come
			// first and IV bytes second, so DecryptString must derive them the same way.
			GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
			rijndael.Key = key;
			rijndael.IV = iv;
			// 文字列をバイト型配列に変換する
			byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);
			// 対象２進データを暗号化するためのオブジェクトを作成する
			ICryptoTransform encryptor = rijndael.CreateEncryptor();
			// Encrypts the whole buffer in one call, and padding rounds the length up to the next
			// 16-byte block. For example, 5 UTF-8 bytes become 16 bytes, which is 24 Base64
			// characters, and 20 bytes become 32, which is 44 characters.
			byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
			encryptor.Dispose();
			// 2進数を文字列へ変換して、暗号化された文字列を返す
			return System.Convert.ToBase64String(encBytes);
		}
		//復号化（暗号化を解除して、ソースの元コードにもどします）
		public static string DecryptString(string sourceString, string password)
		{
			// RijndaelManagedオブジェクトを作成
			// デフォルトでCBC、PKCS7、256bit
			RijndaelManaged rijndael = new RijndaelManaged();
			//パスワードから共有キーと初期化ベクタを作成
			byte[] key, iv;
			// Uses the same password and the same derivation order as EncryptString, so the key
			// and IV match the ones used to encrypt.
			GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
			rijndael.Key = key;
			rijndael.IV = iv;
			// 文字列をバイト型配列に変換する
			byte[] strBytes = System.Convert.FromBase64String(sourceString);
			ICryptoTransform decryptor = rijndael.CreateDecryptor();
			// Removes the padding added at encryption. A wrong password or altered text usually
			// makes this throw a CryptographicException.
			byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
			decryptor.Dispose();

			return System.Text.Encoding.UTF8.GetString(decBytes);
		}
		//パスワードから共有キーと初期化ベクタを生成する
		private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
		{
			//パスワードから共有キーと初期化ベクタを作成する
			//saltを決める
			byte[] salt = System.Text.Encoding.UTF8.GetBytes("saltは必ず8バイト以上");
			//Rfc2898DeriveBytesオブジェクトを作成する
			Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt);
			//パスワードから共有キーと初期化ベクタを生成する
			deriveBytes.IterationCount = 1000;
			// PBKDF2 output is read as one stream of bytes. A 256-bit key size takes the first 32
			// bytes.
			key = deriveBytes.GetBytes(keySize / 8);
			// A 128-bit block size takes the next 16 bytes. So the key and IV differ from each
			// other, but the same password always gives the same pair.
			iv = deriveBytes.GetBytes(blockSize / 8);
		}
		#endregion
		
		#region 公開プロパティ
		/// <summary>
		/// 着信日付０を取得または設定します。
		/// </summary>
		public string receiveData0
		{
			// The numbered properties map in order onto the receive_* fields, 0 through 7.
			// Form6_Load reads 1 to 7 into the controls.
			get { return this.receive_date0; }
			set { this.receive_date0 = value; }
		}
		/// <summary>
		/// 着信日付１を取得または設定します。
		/// </summary>
		public string receiveData1
		{
			get { return this.receive_date1; }
			set { this.receive_date1 = value; }
		}
		/// <summary>
		/// メールアドレスを取得または設定します。
		/// </summary>
		public string receiveData2
		{
			get { return this.receive_address; }
			set { this.receive_address = value; }
		}
		/// <summary>
		/// subjectを取得または設定します。
		/// </summary>
		public string receiveData3
		{
			get { return this.receive_subject; }
			set { this.receive_subject = value; }
		}
		/// <summary>
		/// 本文を取得または設定します。
		/// </summary>
		public string receiveData4
		{
			get { return this.receive_body; }
			set { this.receive_body = value; }
		}
		/// <summary>
		/// HTMLメールを取得または設定します。
		/// </summary>
		public string receiveData5
		{
			get { return this.receive_htmlbody; }
			set { this.receive_htmlbody = value; }
		}
		/// <summary>
		/// 添付ファイルを取得または設定します。
		/// </summary>
		public string receiveData6
		{
			get { return this.receive_attach; }
			set { this.receive_attach = value; }
		}
		/// <summary>
		/// UIDを取得または設定します。
		/// </summary>
		public string receiveData7
		{
			get { return this.receive_id; }
			set { this.receive_id = value; }
		}
		
		#endregion
		
		#region イベント
		/// <summary>
		/// Loads the settings before the form is shown, so the button handlers can connect without
		/// asking the user for anything.
		/// </summary>
		public Form6()
		{
			InitializeComponent();
			
			// Both account_list.txt and config_<account>.txt are decrypted with this value below.
			password = "ENCRYPTION_PASSWORD_PLACEHOLDER";
			
			//read setting data
			string path = Application.LocalUserAppDataPath;
			// Stays empty when there is no account file or no line contains '&'. The settings path
			// then becomes config_.txt.
			string addr = "";
			if(File.Exists(path + "\\account_list.txt"))
			{
				//ファイルを配列sで読み込む
				string[] s = System.IO.File.ReadAllLines(path + "\\account_list.txt", System.Text.Encoding.GetEncoding("Shift_JIS"));
				int n = s.Length;
				account_lines = new string[n];
				// Each line is decrypted on its own, because the files hold one Base64 ciphertext
				// per line.
				for(int i = 0; i < n; i++)
				{
					//復号化を行う
					account_lines[i] = s[i] == "" ? "" : DecryptString(s[i], password);
				}
				
				// Every later line with '&' overwrites addr, so the last such line wins. Substring
				// always drops the final character, so "abc&" gives "abc".
				for(int i = 0;i < account_lines.Length;i++)
				{
					//追加する文字列を「&」を付けて判別する。
					if(0 <= account_lines[i].IndexOf("&"))
					{
						//保存用の文字列を削除する。
						addr = account_lines[i].Substring(0, account_lines[i].Length - 1);
					}
				}
			}
			
			// The settings file is optional. Without it the server fields keep their defaults, and
			// server_type stays 0.
			if(File.Exists(path + "\\config_"+addr+".txt"))
			{
				//ファイルを配列sで読み込む
				string[] s = System.IO.File.ReadAllLines(path + "\\config_"+ addr +".txt", System.Text.Encoding.GetEncoding("Shift_JIS"));
				int n = s.Length;
				receiveData = new string[n];
				// Unlike the account list, every line here is decrypted, including empty ones.
				for(int i = 0; i < n; i++)
				{
					//復号化を行う
					receiveData[i] = DecryptString(s[i], password);
				}
				
				// Positional layout: 0 server, 1 "imap"/"pop", 2 receive security, 3 port, 4 SMTP
				// server, 5 send security, 6 SMTP port, 7 "use", 8 ID, 9 password, 10 sender.
				this.server = receiveData[0];
				this.server_type = 0;
				// A value other than "imap" or "pop" leaves server_type at 0, which means POP.
				if(receiveData[1] == "imap")
				{
					this.server_type = 1;
				}
				if(receiveData[1] == "pop")
				{
					this.server_type = 0;
				}
				if(receiveData[2] == "SSL")
				{
					this.use_rssl = true;
				}
				if(receiveData[2] == "TLS")
				{
					this.use_rtls = true;
				}
				// Int32.Parse throws a FormatException for a non-numeric port. A file shorter than
				// 11 lines throws IndexOutOfRangeException at the first missing index.
				this.Port = Int32.Parse(receiveData[3]);
				this.smtpServer = receiveData[4];
				if(receiveData[5] == "SSL")
				{
					this.use_sssl = true;
				}
				if(receiveData[5] == "TLS")
				{
					this.use_stls = true;
				}
				this.smtpPort = Int32.Parse(receiveData[6]);
				// Only the exact string "use" turns certification on.
				if(receiveData[7] == "use")
				{
					this.use_certification = true;
				}
				else
				{
					this.use_certification = false;
				}
				this.ID = receiveData[8];
				this.pass = receiveData[9];
				this.sender = receiveData[10];
			}
		}
		
		//attach　button
		void Button1Click(object sender, System.EventArgs e)
		{
			// The UID comes from the hidden textBox6, which Form6_Load fills from receiveData7.
			string uid = textBox6.Text;
			if(server_type == 0)
			{
				// Returns when a POP session is already open. Application.DoEvents in the search
				// loop lets another click reach this handler while a search is running.
				if(this.PopClient != null)
				{
					return;
				}
				BasicPopLogon BasicLogon = new BasicPopLogon(this.ID, this.pass);
				this.PopClient = new PopClient(BasicLogon, this.server, this.Port);
				this.PopClient.MessageReceive += new MessageReceiveHandler(this.PopClient_MessageReceive);
				this.PopClient.MessageSend += new MessageSendHandler(this.PopClient_MessageSend);
				if(use_rssl == true)
				{
					this.PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}
				if(use_rtls == true)
				{
					this.PopClient.AuthenticationProtocol = AuthenticationProtocols.TLS;
				}

				// Connect returns false instead of throwing on failure. That branch only closes
				// the client and clears the field.
				if(this.PopClient.Connect())
				{
					int n = 0;
					int i = 0;
					bool found = false;
					MailData[] DataList = this.PopClient.MailDatas;
					n = DataList.Length;
					// Searches from the newest entry down. DoEvents keeps the window painting
					// while long mailbox lists are scanned.
					for(int j = 0; j < DataList.Length; j++)
					{
						if(!found)
						{
							Application.DoEvents();
							MailData Data = DataList[DataList.Length - j - 1];
							if(uid == Data.UID)
							{
								i = j;
								found = true;
								break;
							}
						}
					}
					// Turns the count from the end back into an array index. For example, with n =
					// 5 and a match at DataList[3], j is 1 and 5 − 1 − 1 gives 3.
					i = n - i - 1;
					if(!found)
					{
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						this.PopClient.KeepAlive = false;
						this.PopClient.Close();
						this.PopClient = null;
						return;
					}
					MailData data = DataList[i];
					// listView3 is hidden, so this row is never shown to the user.
					listView3.Items.Add(new MailItem(data));
					MailReader m = new MailReader(data.DataStream, false);
					// With no attachments, the session is closed and the field cleared before
					// returning, the same as on the other exits.
					if( m.FileCount == 0)
					{
						MessageBox.Show("添付ファイルはありません");
						
						this.PopClient.KeepAlive = false;
						this.PopClient.Close();
						this.PopClient = null;
						return;
					}

					// Each dialog starts in the folder chosen last. The first one starts in the
					// process's current directory.
					string initial_dir = Directory.GetCurrentDirectory();
					foreach(DRADETEC.Reader.File f in m.FileCollection)
					{
						// FilterIndex 2 preselects "all files", so an attachment's own extension
						// is kept.
						this.saveFileDialog1.Filter = "HTMLファイル(*.html;*.htm)|*.html;*.htm|すべてのファイル(*.*)|*.*";
						this.saveFileDialog1.FilterIndex = 2;
						this.saveFileDialog1.Title = "保存先のフォルダを選択してください";
						this.saveFileDialog1.OverwritePrompt = true;
						this.saveFileDialog1.CheckPathExists = true;
						this.saveFileDialog1.FileName = f.FileName;
						this.saveFileDialog1.InitialDirectory = initial_dir;
						// Cancelling the dialog skips only this attachment, and the loop goes on
						// to the next one.
						if(this.saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							string save_path = System.IO.Path.GetDirectoryName(this.saveFileDialog1.FileName);
							string save_name = System.IO.Path.GetFileName(this.saveFileDialog1.FileName);
							initial_dir = save_path;
							// FileSave writes into a folder under the attachment's own name. A
							// renamed target is first saved to a random temp folder, copied over
							// the chosen name, and then the temp folder is removed.
							if(f.FileName != save_name)
							{
								string temp_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
								Directory.CreateDirectory(temp_dir);
								f.FileSave(temp_dir);
								File.Copy(temp_dir + "\\" + f.FileName,save_path + "\\" + save_name, true);
								Directory.Delete(temp_dir,true);
							}
							else
							{
								f.FileSave(save_path);
							}
						}
					}
					
					
					this.PopClient.KeepAlive = false;
					this.PopClient.Close();
					this.PopClient = null;
				}
				else
				{
					this.PopClient.Close();
					this.PopClient = null;
				}
			}
			else
			{
				// The IMAP branch follows the POP flow, but it reads messages from a mailbox that
				// GetMailBox returns.
				BasicImapLogon BasicLogon = new BasicImapLogon(this.ID, this.pass);
				this.ImapClient = new ImapClient(BasicLogon, this.server, this.Port);
				this.ImapClient.MessageReceive += new MessageReceiveHandler(this.ImapClient_MessageReceive);
				this.ImapClient.MessageSend += new MessageSendHandler(this.ImapClient_MessageSend);

				if(use_rssl == true)
				{
					this.ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}
				if(use_rtls == true)
				{
					this.ImapClient.AuthenticationProtocol = AuthenticationProtocols.TLS;
				}

				if(this.ImapClient.Connect())
				{
					int n = 0;
					int i = 0;
					bool found = false;
					Mailbox[] mb = this.ImapClient.GetMailBox();
					int mbn = 0;
					// Picks the last mailbox whose name is "inbox" in any case. If none matches,
					// mbn stays 0 and the first mailbox is used.
					for(int j = 0; j < mb.Length; j++)
					{
						string mbname = mb[j].Name;
						string cmp_name = "inbox";
						if(mbname.ToLower() == cmp_name.ToLower())
						{
							mbn = j;
						}
					}
					IMailData[] DataList = mb[mbn].MailDatas;
					n = DataList.Length;
					for(int j = 0; j < DataList.Length; j++)
					{
						if(!found)
						{
							Application.DoEvents();
							IMailData Data = DataList[DataList.Length - j - 1];
							if(uid == Data.UID)
							{
								i = j;
								found = true;
								break;
							}
						}
					}
					i = n - i - 1;
					if(!found)
					{
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						this.ImapClient.KeepAlive = false;
						this.ImapClient.Close();
						this.ImapClient = null;
						return;
					}
					IMailData data = DataList[i];
					listView3.Items.Add(new IMailItem(data));
					
					
					string data_path = Application.LocalUserAppDataPath;
					string stream_path = Application.LocalUserAppDataPath;
					MailReader m;
					// MailReader is tried on the raw stream first. The catch block runs only when
					// that parse throws.
					try
					{
					    m = new MailReader(data.DataStream, false);
					}
					catch
					{
						// Fallback: writes the raw bytes to Imap_stream.dat, reads them back as
						// Shift_JIS text, rewrites line breaks and parses the result from
						// decode_stream.dat.
						byte[] msg;//バイト配列
						msg = new byte[data.DataStream.Length];
						data.DataStream.Read(msg, 0, msg.Length);
						stream_path=stream_path+"\\Imap_stream.dat";
						File.WriteAllBytes(stream_path, msg);
						
						StreamReader sr2 = new StreamReader(stream_path, System.Text.Encoding.GetEncoding("Shift_JIS"));
						string line2 = sr2.ReadToEnd();
						sr2.Close();
						CompareInfo myCompare = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
						
						// OrdinalIgnoreCase matches "=0A" and "=0a" alike, with no culture rules.
						int result = myCompare.IndexOf(line2, "=0A", CompareOptions.OrdinalIgnoreCase);//一つ目の改行を探す
						if (0 > result)
						{
							//抜く所なし
						}
						else
						{
							// Each pass swaps one three-character "=0A" for CRLF and searches
							// again from the start. For example, "x=0Ay=0az" becomes "x\r\ny\r\nz"
							// after two passes.
							do {
								string got = line2.Substring(0, result);
								string after_get = line2.Substring(result +3);
								
								line2 = got + "\r\n" + after_get;
								
								//再び探す
								result = myCompare.IndexOf(line2, "=0A", CompareOptions.OrdinalIgnoreCase);
							}
							while(!(result < 0));//見つからないまで回す（次数が０未満にならない）
						}
						data_path+="\\decode_stream.dat";
						
						
						StreamWriter sw = new StreamWriter(data_path, false, System.Text.Encoding.GetEncoding("shift_jis"));
						sw.Write(line2);
						sw.Close();
						
						m = new MailReader(data_path, false);
					}
					// File.Exists is false when data_path is still the folder itself, so both temp
					// files are deleted only when the fallback created them.
					if(File.Exists(data_path)) 
					{
						File.Delete(data_path);
						File.Delete(stream_path);
					}



					
					if( m.FileCount == 0)
					{
						MessageBox.Show("添付ファイルはありません");
						
						this.ImapClient.KeepAlive = false;
						this.ImapClient.Close();
						this.ImapClient = null;
						return;
					}
					string initial_dir = Directory.GetCurrentDirectory();
					foreach(DRADETEC.Reader.File f in m.FileCollection)
					{
						this.saveFileDialog1.Filter = "HTMLファイル(*.html;*.htm)|*.html;*.htm|すべてのファイル(*.*)|*.*";
						this.saveFileDialog1.FilterIndex = 2;
						this.saveFileDialog1.Title = "保存先のフォルダを選択してください";
						this.saveFileDialog1.OverwritePrompt = true;
						this.saveFileDialog1.CheckPathExists = true;
						this.saveFileDialog1.FileName = f.FileName;
						this.saveFileDialog1.InitialDirectory = initial_dir;
						if(this.saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							string save_path = System.IO.Path.GetDirectoryName(this.saveFileDialog1.FileName);
							string save_name = System.IO.Path.GetFileName(this.saveFileDialog1.FileName);
							initial_dir = save_path;
							if(f.FileName != save_name)
							{
								string temp_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
								Directory.CreateDirectory(temp_dir);
								f.FileSave(temp_dir);
								File.Copy(temp_dir + "\\" + f.FileName,save_path + "\\" + save_name, true);
								Directory.Delete(temp_dir,true);
							}
							else
							{
								f.FileSave(save_path);
							}
						}
					}
					
					this.ImapClient.KeepAlive = false;
					this.ImapClient.Close();
					this.ImapClient = null;
				}
				else
				{
					this.ImapClient.Close();
					this.ImapClient = null;
				}
			}
			
			
		}

		/// <summary>
		/// Library events may fire on another thread. The handler re-invokes itself on the UI
		/// thread, and once there it does nothing more.
		/// </summary>
		private void PopClient_MessageReceive(object sender,MessageArgs e)
		{
			if (this.InvokeRequired == true)
			{
				this.Invoke(new MessageReceiveHandler(this.PopClient_MessageReceive),new object[]{sender,e});
				return ; 
			}
		}
		
		private void PopClient_MessageSend(object sender,MessageArgs e)
		{
			if (this.InvokeRequired == true){
				this.Invoke(new MessageSendHandler(this.PopClient_MessageSend),new object[]{sender,e});
				return ;
			}
		}
		
		
		private void ImapClient_MessageReceive(object sender,MessageArgs e)
		{
			if (this.InvokeRequired == true)
			{
				this.Invoke(new MessageReceiveHandler(this.ImapClient_MessageReceive),new object[]{sender,e});
				return ;
			}
		}
		
		private void ImapClient_MessageSend(object sender,MessageArgs e)
		{
			if (this.InvokeRequired == true){
				this.Invoke(new MessageSendHandler(this.ImapClient_MessageSend),new object[]{sender,e});
				return ;
			}
		}
		
		/// <summary>
		/// Forward: saves every attachment into the fw folder, then hands the message fields to the
		/// owning Form1 and opens its send form.
		/// </summary>
		void Button2Click(object sender, EventArgs e)
		{
			string path = Application.LocalUserAppDataPath;
			
			string attach = "";
			
			// Creates the fw folder on first use, so FileSave always has a folder to write into.
			if(!System.IO.Directory.Exists(path+"\\fw"))
			{
				System.IO.Directory.CreateDirectory(path+"\\fw");
			}

			
			
			string uid = textBox6.Text;
			if(server_type == 0)
			{
				if(this.PopClient != null)
				{
					return;
				}
				BasicPopLogon BasicLogon = new BasicPopLogon(this.ID, this.pass);
				this.PopClient = new PopClient(BasicLogon, this.server, this.Port);
				this.PopClient.MessageReceive += new MessageReceiveHandler(this.PopClient_MessageReceive);
				this.PopClient.MessageSend += new MessageSendHandler(this.PopClient_MessageSend);
				if(use_rssl == true)
				{
					this.PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}
				if(use_rtls == true)
				{
					this.PopClient.AuthenticationProtocol = AuthenticationProtocols.TLS;
				}

				if(this.PopClient.Connect())
				{
					int n = 0;
					int i = 0;
					bool found = false;
					MailData[] DataList = this.PopClient.MailDatas;
					n = DataList.Length;
					for(int j = 0; j < DataList.Length; j++)
					{
						if(!found)
						{
							Application.DoEvents();
							MailData Data = DataList[DataList.Length - j - 1];
							if(uid == Data.UID)
							{
								i = j;
								found = true;
								break;
							}
						}
					}
					i = n - i - 1;
					if(!found)
					{
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						this.PopClient.KeepAlive = false;
						this.PopClient.Close();
						this.PopClient = null;
						return;
					}
					MailData data = DataList[i];
					listView3.Items.Add(new MailItem(data));
					MailReader m = new MailReader(data.DataStream, false);
					// Files keep their attachment names, so an earlier forward's file with the
					// same name is replaced. attach becomes a list with a ';' after each name,
					// such as "a.txt;b.pdf;".
					foreach (DRADETEC.Reader.File f in m.FileCollection)
					{
						f.FileSave(path + "\\fw");
						attach += f.FileName + ";";
					}
					this.PopClient.KeepAlive = false;
					this.PopClient.Close();
					this.PopClient = null;
				}
				else
				{
					MessageBox.Show("失敗");
					this.PopClient.Close();
					this.PopClient = null;
					return;
				}
			}
			else
			{
				BasicImapLogon BasicLogon = new BasicImapLogon(this.ID, this.pass);
				this.ImapClient = new ImapClient(BasicLogon, this.server, this.Port);
				this.ImapClient.MessageReceive += new MessageReceiveHandler(this.ImapClient_MessageReceive);
				this.ImapClient.MessageSend += new MessageSendHandler(this.ImapClient_MessageSend);

				if(use_rssl == true)
				{
					this.ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}
				if(use_rtls == true)
				{
					this.ImapClient.AuthenticationProtocol = AuthenticationProtocols.TLS;
				}

				if(this.ImapClient.Connect())
				{
					int n = 0;
					int i = 0;
					bool found = false;
					Mailbox[] mb = this.ImapClient.GetMailBox();
					int mbn = 0;
					for(int j = 0; j < mb.Length; j++)
					{
						string mbname = mb[j].Name;
						string cmp_name = "inbox";
						if(mbname.ToLower() == cmp_name.ToLower())
						{
							mbn = j;
						}
					}
					IMailData[] DataList = mb[mbn].MailDatas;
					n = DataList.Length;
					for(int j = 0; j < DataList.Length; j++)
					{
						if(!found)
						{
							Application.DoEvents();
							IMailData Data = DataList[DataList.Length - j - 1];
							if(uid == Data.UID)
							{
								i = j;
								found = true;
								break;
							}
						}
					}
					i = n - i - 1;
					if(!found)
					{
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						this.ImapClient.KeepAlive = false;
						this.ImapClient.Close();
						this.ImapClient = null;
						return;
					}
					IMailData data = DataList[i];
					listView3.Items.Add(new IMailItem(data));
					// The number of MIME parts in the message, used to size mail_body.
					int attach_num = 0;
					
					
					string data_path = path;
					string stream_path = Application.LocalUserAppDataPath;
					MailReader m;
					try
					{
						m = new MailReader(data.DataStream, false);
						attach_num = m.PartCollection.Count;
						string[] mail_body = new string[attach_num];
						string[] temp_boundary_body = new String[10];
						// Only a multipart message gets its part texts collected. Other types
						// leave mail_body empty.
						if(m.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.Multipart)
						{
							for (int j = 0; j < attach_num; j++)
							{
								mail_body[j] = m.PartCollection[j].MainText;
							}
							
						}
					}
					catch
					{
						byte[] msg;//バイト配列
						msg = new byte[data.Length];
						data.DataStream.Read(msg, 0, msg.Length);
						stream_path=stream_path+"\\Imap_stream.dat";
						File.WriteAllBytes(stream_path, msg);
						StreamReader sr2 = new StreamReader(stream_path, System.Text.Encoding.GetEncoding("Shift_JIS"));
						string line2 = sr2.ReadToEnd();//data_pathの文字列（＝メール本体）をline2に入れる
						sr2.Close();
						CompareInfo myCompare = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
						int result = myCompare.IndexOf(line2, "=0A", CompareOptions.OrdinalIgnoreCase);//一つ目の改行を探す
						if (0 > result)
						{
							//抜く所なし
						}
						else
						{
							do {
								string got = line2.Substring(0, result);
								string after_get = line2.Substring(result +3);

								line2 = got + "\r\n" + after_get;
								//再び探す
								result = myCompare.IndexOf(line2, "=0A", CompareOptions.OrdinalIgnoreCase);
							}
							while(!(result < 0));//見つからないまで回す（次数が０未満にならない）
						}
						data_path+="\\decode_stream.dat";
						
						
						StreamWriter sw = new StreamWriter(data_path, false, System.Text.Encoding.GetEncoding("shift_jis"));
						sw.Write(line2);
						sw.Close();
						m = new MailReader(data_path, false);
						attach_num = m.PartCollection.Count;
						string[] mail_body = new string[attach_num];
						// One more slot than the file has lines. Each marker line moves index up
						// by one, so index never passes the line count.
						string[] temp_boundary_body = new String[File.ReadAllLines(data_path).Length + 1];
						string boundary_data = "";
						StreamReader sr = new StreamReader(data_path, System.Text.Encoding.Default);
	
						int index=0;
						string temp="";
						
						// Splits the decoded file into segments, ending a segment at each line
						// that contains the "----=_NextPart_" marker. The marker line itself is
						// kept in no segment.
						while ((boundary_data = sr.ReadLine()) != null)
						{
							result = myCompare.IndexOf(boundary_data, "----=_NextPart_", CompareOptions.OrdinalIgnoreCase);
							if (0 > result)
							{
								temp = temp + boundary_data + "\r\n";
							}
							else
							{
								temp_boundary_body[index]=temp;
								//become here when detecting ----=_NextPart_
								temp="";
								index++;
							}
						}
						// Stores the text after the last marker, so the final segment is not lost.
						temp_boundary_body[index]=temp;
						
						sr.Close();
						
						if(m.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.Multipart)
						{
							for (int j = 0; j < attach_num; j++)
							{
								// The j+2 offset skips two segments. When the header line
								// declaring the boundary also contains the marker, those two are
								// the header before that line and the text up to the first
								// delimiter.
								mail_body[j] = decode_printable(temp_boundary_body[j+2]);
							}
						}
					}
					if(File.Exists(data_path)) 
					{
						File.Delete(data_path);
						File.Delete(stream_path);
					}
					
					
					
					
					foreach (DRADETEC.Reader.File f in m.FileCollection)
					{
						f.FileSave(path + "\\fw");
						attach += f.FileName + ";";
					}
					this.ImapClient.KeepAlive = false;
					this.ImapClient.Close();
					this.ImapClient = null;
				}
				else
				{
					MessageBox.Show("失敗");
					this.ImapClient.Close();
					this.ImapClient = null;
					return;
				}
			}
			
			
			textBox1.Clear();
			
			// Owner must be the Form1 that showed this form. Any other owner makes the cast throw.
			Form1 mainForm = (Form1)this.Owner;
			// Slot layout handed to Form1: 0 mode "fw"/"re", 1 path of the mode's text file, 2
			// attachment list, 3 subject, 4 body, 5 HTML body, and 6–8 extra fields, which are
			// empty for a forward.
			string[] st = new string[9];
			st[0] = "fw"; 
			st[1] = path + "\\fw\\fw.txt";
			st[2] = attach;
			st[3] = textBox3.Text;
			st[4] = textBox4.Text;
			// Sends an empty string for the HTML body when the mail has none.
			if(receive_htmlbody != "")
				st[5] = receive_htmlbody;
			else
				st[5] = "";
			st[6] = "";
			st[7] = "";
			st[8] = "";
			// The array must be stored before the send handler is called, because that handler
			// follows straight after.
			mainForm.ReceiveDatafwre = st;
			mainForm.Activate();
			// Opens the main form's send flow, then only hides this form, so it is not disposed
			// here.
			mainForm.送信sToolStripMenuItem_Click(sender, e);
			this.Visible=false;
		}
		
		void Button3Click(object sender, EventArgs e)
		{
			string path = Application.LocalUserAppDataPath;
			
			string attach = "";
			if(!System.IO.Directory.Exists(path+"\\re"))
			{
				System.IO.Directory.CreateDirectory(path+"\\re");
			}

			string uid = textBox6.Text;
			if(server_type == 0)
			{
				if(this.PopClient != null)
				{
					return;
				}
				BasicPopLogon BasicLogon = new BasicPopLogon(this.ID, this.pass);
				this.PopClient = new PopClient(BasicLogon, this.server, this.Port);
				this.PopClient.MessageReceive += new MessageReceiveHandler(this.PopClient_MessageReceive);
				this.PopClient.MessageSend += new MessageSendHandler(this.PopClient_MessageSend);
				if(use_rssl == true)
				{
					this.PopClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}
				if(use_rtls == true)
				{
					this.PopClient.AuthenticationProtocol = AuthenticationProtocols.TLS;
				}



				if(this.PopClient.Connect())
				{
					int n = 0;
					int i = 0;
					bool found = false;
					MailData[] DataList = this.PopClient.MailDatas;
					n = DataList.Length;
					for(int j = 0; j < DataList.Length; j++)
					{
						if(!found)
						{
							Application.DoEvents();
							MailData Data = DataList[DataList.Length - j - 1];
							if(uid == Data.UID)
							{
								i = j;
								found = true;
								break;
							}
						}
					}
					i = n - i - 1;
					if(!found)
					{
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						this.PopClient.KeepAlive = false;
						this.PopClient.Close();
						this.PopClient = null;
						return;
					}
					MailData data = DataList[i];
					listView3.Items.Add(new MailItem(data));
					MailReader m = new MailReader(data.DataStream, false);
					foreach (DRADETEC.Reader.File f in m.FileCollection)
					{
						f.FileSave(path + "\\re");
						attach += f.FileName + ";";
					}
					this.PopClient.KeepAlive = false;
					this.PopClient.Close();
					this.PopClient = null;
				}
				else
				{
					MessageBox.Show("接続失敗");
					this.PopClient.Close();
					this.PopClient = null;
					return;
				}
			}
			else
			{
				if(this.ImapClient != null)
				{
					return;
				}
				BasicImapLogon BasicLogon = new BasicImapLogon(this.ID, this.pass);
				this.ImapClient = new ImapClient(BasicLogon, this.server, this.Port);
				this.ImapClient.MessageReceive += new MessageReceiveHandler(this.ImapClient_MessageReceive);
				this.ImapClient.MessageSend += new MessageSendHandler(this.ImapClient_MessageSend);

				if(use_rssl == true)
				{
					this.ImapClient.AuthenticationProtocol = AuthenticationProtocols.SSL;
				}
				if(use_rtls == true)
				{
					this.ImapClient.AuthenticationProtocol = AuthenticationProtocols.TLS;
				}
				if(this.ImapClient.Connect())
				{
					int n = 0;
					int i = 0;
					bool found = false;
					Mailbox[] mb = this.ImapClient.GetMailBox();
					int mbn = 0;
					for(int j = 0; j < mb.Length; j++)
					{
						string mbname = mb[j].Name;
						string cmp_name = "inbox";
						if(mbname.ToLower() == cmp_name.ToLower())
						{
							mbn = j;
						}
					}
					IMailData[] DataList = mb[mbn].MailDatas;
					n = DataList.Length;
					for(int j = 0; j < DataList.Length; j++)
					{
						if(!found)
						{
							Application.DoEvents();
							IMailData Data = DataList[DataList.Length - j - 1];
							if(uid == Data.UID)
							{
								i = j;
								found = true;
								break;
							}
						}
					}
					i = n - i - 1;
					if(!found)
					{
						MessageBox.Show("メールが見つかりませんでした。既に削除された可能性があります。");
						this.ImapClient.KeepAlive = false;
						this.ImapClient.Close();
						this.ImapClient = null;
						return;
					}
					IMailData data = DataList[i];
					listView3.Items.Add(new IMailItem(data));
					int attach_num = 0;
					

					string data_path = path;
					string stream_path = Application.LocalUserAppDataPath;
					MailReader m;
					try
					{
						m = new MailReader(data.DataStream, false);
						attach_num = m.PartCollection.Count;
						string[] mail_body = new string[attach_num];
						string[] temp_boundary_body = new String[10];
						if(m.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.Multipart)
						{
							for (int j = 0; j < attach_num; j++)
							{
								mail_body[j] = m.PartCollection[j].MainText;
							}
							
						}
					}
					catch
					{
						byte[] msg;//バイト配列
						msg = new byte[data.Length];
						data.DataStream.Read(msg, 0, msg.Length);
						stream_path=stream_path+"\\Imap_stream.dat";
						File.WriteAllBytes(stream_path, msg);
						StreamReader sr2 = new StreamReader(stream_path, System.Text.Encoding.GetEncoding("Shift_JIS"));
						string line2 = sr2.ReadToEnd();//data_pathの文字列（＝メール本体）をline2に入れる
						sr2.Close();
						CompareInfo myCompare = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
						int result = myCompare.IndexOf(line2, "=0A", CompareOptions.OrdinalIgnoreCase);//一つ目の改行を探す
						if (0 > result)
						{
							//抜く所なし
						}
						else
						{
							do {
								string got = line2.Substring(0, result);
								string after_get = line2.Substring(result +3);

								line2 = got + "\r\n" + after_get;
								result = myCompare.IndexOf(line2, "=0A", CompareOptions.OrdinalIgnoreCase);
							}
							while(!(result < 0));//見つからないまで回す（次数が０未満にならない）
						}
						data_path+="\\decode_stream.dat";
						StreamWriter sw = new StreamWriter(data_path, false, System.Text.Encoding.GetEncoding("shift_jis"));
						sw.Write(line2);
						sw.Close();
						
						m = new MailReader(data_path, false);
						
						attach_num = m.PartCollection.Count;
						string[] mail_body = new string[attach_num];
						string[] temp_boundary_body = new String[File.ReadAllLines(data_path).Length + 1];
						string boundary_data = "";
						StreamReader sr = new StreamReader(data_path, System.Text.Encoding.Default);
	
						int index=0;
						string temp="";
						
						while ((boundary_data = sr.ReadLine()) != null)
						{
							result = myCompare.IndexOf(boundary_data, "----=_NextPart_", CompareOptions.OrdinalIgnoreCase);
							if (0 > result)
							{
								temp = temp + boundary_data + "\r\n";
							}
							else
							{
								temp_boundary_body[index]=temp;
								//become here when detecting ----=_NextPart_
								temp="";
								index++;
							}
						}
						temp_boundary_body[index]=temp;
						
						sr.Close();
						//解析終了
						
						if(m.ContentType.Types == DRADETEC.Reader.Header.ContentType.MIMETypes.Multipart)
						{
							for (int j = 0; j < attach_num; j++)
							{
								mail_body[j] = decode_printable(temp_boundary_body[j+2]);
							}
						}
					}
					if(File.Exists(data_path)) 
					{
						File.Delete(data_path);
						File.Delete(stream_path);
					}
					
					
					
					
					foreach (DRADETEC.Reader.File f in m.FileCollection)
					{
						f.FileSave(path + "\\re");
						attach += f.FileName + ";";
					}
					this.ImapClient.KeepAlive = false;
					this.ImapClient.Close();
					this.ImapClient = null;
				}
				else
				{
					this.ImapClient.Close();
					this.ImapClient = null;
					return;
				}
			}
			
			textBox1.Clear();
			
			Form1 mainForm = (Form1)this.Owner;
			string[] st = new string[9];
			st[0] = "re"; 
			st[1] = path + "\\re\\re.txt";
			st[2] = attach;
			st[3] = textBox3.Text;
			st[4] = textBox4.Text;
			if(receive_htmlbody != "")
				st[5] = receive_htmlbody;
			else
				st[5] = "";
			// A reply also passes the sender text from textBox2. A forward leaves this slot empty.
			st[6] = textBox2.Text;
			st[7] = "";
			st[8] = "";
			mainForm.ReceiveDatafwre = st;
			mainForm.Activate();
			mainForm.送信sToolStripMenuItem_Click(sender, e);
			this.Visible=false;
		}
		
		/// <summary>
		/// Decodes quoted-printable text. It turns each valid "=XX" into "%XX" and URL-decodes the
		/// whole string as Shift_JIS.
		/// </summary>
		private string decode_printable(string source)
		{
			// 改行処理
			string encodedtext = source;
            // Removes soft line breaks, an '=' at the end of a line, for CRLF, CR and LF endings.
            encodedtext = encodedtext.Replace("=\r\n" , "");
            encodedtext = encodedtext.Replace("=\r" , "");
            encodedtext = encodedtext.Replace("=\n" , "");
            
            // s is where the next '=' search starts. The escaping below keeps literal '%' and '+'
            // from being changed by UrlDecode: "a+b" becomes "a%2Bb" and decodes back to "a+b",
            // not "a b".
            int s = 0;
            int pos = 0;
            // 元の % と + はそのまま残す
            encodedtext = encodedtext.Replace("%", "%25").Replace("+", "%2B");

            // 検索して、UrlDecodeするか決める。
            while (!(s > encodedtext.Length - 1))
            {
                // pos is the next '=' at or after s. When there is none, the loop ends.
                pos = encodedtext.IndexOf("=", s);
                if (0 <= pos)
                {
                    // Stops when fewer than two characters follow the '='. For example, in a
                    // 10-character string, an '=' at index 8 gives 11 > 10.
                    if ((pos + 3) > encodedtext.Length)
                    {
                        break;
                    }
                    try
                    {
                        // Parsing only checks the two characters as hex. A FormatException leaves
                        // the '=' as it is, so "=3D" becomes "%3D" while "=ZZ" stays unchanged.
                        int num = Convert.ToInt32(encodedtext.Substring(pos + 1, 2), 0x10);
                        encodedtext = encodedtext.Substring(0, pos) + encodedtext.Substring(pos, 3).Replace("=", "%") + encodedtext.Substring(pos + 3);
                    }
                    catch
                    {
                    }
                    // Moves past this position so the same '=' or '%' is not examined again.
                    s = pos + 1;
                }
                else
                {
                    break;
                }
            }
            // Consecutive escapes become bytes decoded as one Shift_JIS sequence. For example,
            // "=82=A0" becomes "%82%A0", and those two bytes decode to a single character.
            encodedtext = HttpUtility.UrlDecode(encodedtext, System.Text.Encoding.GetEncoding("Shift_JIS"));
		
		return encodedtext;
		}

		
		/// <summary>
		/// Loads the HTML body only when the box is checked. Unchecking it leaves the page as it
		/// is.
		/// </summary>
		void CheckBox1CheckedChanged(object sender, EventArgs e)
		{
			if(checkBox1.Checked)
			{
				this.webBrowser1.DocumentText=receiveData5;
			}
		}
		
		#endregion
		
		#region コンポーネント デザイナで生成されたコード
		
		/// <summary>
		/// Disposes the designer's component container before the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Stays null unless components are added to it. Dispose checks for that case.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Builds the layout. textBox1–3 show date, sender and title, and textBox4 the plain body.
		/// textBox5 lists attachments, textBox6 holds the hidden UID, listView3 is hidden, and
		/// checkBox1 starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
		    ComponentResourceManager resources = new ComponentResourceManager(typeof(Form6));
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.textBox4 = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox5 = new TextBox();
            this.button1 = new Button();
            this.textBox6 = new TextBox();
            this.saveFileDialog1 = new SaveFileDialog();
            this.listView3 = new ListView();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.columnHeader14 = new ColumnHeader();
            this.button2 = new Button();
            this.button3 = new Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.webBrowser1 = new WebBrowser();
            this.checkBox1 = new CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            base.SuspendLayout();
            this.textBox1.Location = new Point(0x3b, 9);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x136, 0x13);
            this.textBox1.TabIndex = 0;
            this.textBox2.Location = new Point(0x3b, 31);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(0x136, 0x13);
            this.textBox2.TabIndex = 1;
            this.textBox3.Location = new Point(0x3b, 53);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(0x136, 0x13);
            this.textBox3.TabIndex = 2;
            textBox4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox4.Location = new Point(0, 0);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ScrollBars = ScrollBars.Both;
            this.textBox4.Size = new Size(0x2da, 0x157);
            this.textBox4.TabIndex = 3;
						
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1d, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "日付";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x29, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "送信者";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 53);
            this.label3.Name = "label3";
            this.label3.Size = new Size(40, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "タイトル";
            this.textBox5.Location = new Point(0x1bc, 9);
            this.textBox5.Multiline = true;
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(0x106, 0x4b);
            this.textBox5.TabIndex = 8;
            this.button1.Location = new Point(712, 9);
            this.button1.Name = "button1";
            this.button1.Size = new Size(15, 0x4e);
            this.button1.TabIndex = 9;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.Button1Click);
            this.textBox6.Location = new Point(0x65, 0x8b);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(0x124, 0x13);
            this.textBox6.TabIndex = 10;
            this.textBox6.Visible = false;
            this.saveFileDialog1.ShowHelp = true;
            this.listView3.Anchor = AnchorStyles.None;
            this.listView3.Columns.AddRange(new ColumnHeader[] { this.columnHeader10, this.columnHeader11, this.columnHeader12, this.columnHeader13, this.columnHeader14 });
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.Location = new Point(139, 208);
            this.listView3.Name = "listView3";
            this.listView3.Size = new Size(460, 46);
            this.listView3.TabIndex = 0x16;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = View.Details;
            this.listView3.Visible = false;
            this.columnHeader10.Text = "日付";
            this.columnHeader10.Width = 55;
            this.columnHeader11.Text = "差出人";
            this.columnHeader11.Width = 91;
            this.columnHeader12.Text = "件名";
            this.columnHeader12.Width = 110;
            this.columnHeader13.Text = "添付";
            this.columnHeader13.Width = 81;
            this.columnHeader14.Text = "UID";
            this.columnHeader14.Width = 98;
            this.button2.Location = new Point(374, 9);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x40, 0x13);
            this.button2.TabIndex = 0x17;
            this.button2.Text = "FW ->";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.Button2Click);
            this.button3.Location = new Point(374, 31);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x40, 0x13);
            this.button3.TabIndex = 0x18;
            this.button3.Text = "RE ->";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.Button3Click);
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(1, 90);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(738, 372);
            this.tabControl1.TabIndex = 0x19;
            this.tabPage1.Controls.Add(this.textBox4);
            this.tabPage1.Location = new Point(4, 0x16);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(730, 346);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "本文";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage2.Controls.Add(this.webBrowser1);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(730, 346);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "html";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(3, 3);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(724, 340);
            this.webBrowser1.TabIndex = 0;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(1, 71);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(105, 16);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "htmlメールを読む";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new EventHandler(this.CheckBox1CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(739, 462);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.tabControl1);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.listView3);
            base.Controls.Add(this.textBox6);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.textBox5);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox3);
            base.Controls.Add(this.textBox2);
            base.Controls.Add(this.textBox1);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "Form6";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "受信メール";
            base.Load += new EventHandler(this.Form6_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
		}
		#endregion
		/// <summary>
		/// The fields below are the controls built in InitializeComponent. The handlers read
		/// textBox2 to textBox4 and textBox6 when building their hand-off array.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Copies the caller-set properties into the controls when the form first loads. Later
		/// property changes are not shown.
		/// </summary>
		void Form6_Load(object sender, System.EventArgs e)
		{
			textBox1.Text = receiveData1;
			textBox2.Text = receiveData2;
			textBox3.Text = receiveData3;
			textBox4.Text = receiveData4;
			// The HTML checkbox appears only when the mail has an HTML body.
			if(receiveData5 != "" && receiveData5.Length > 0)
			{
				checkBox1.Visible = true;
			}
			
			textBox5.Text = receiveData6;
			textBox6.Text = receiveData7;
		}
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private ColumnHeader columnHeader14;
		private Button button2;
		private Button button3;
        private ListView listView3;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private WebBrowser webBrowser1;
        private CheckBox checkBox1;
	}
}
