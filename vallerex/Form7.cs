using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace vallerex
{
	public class Form7 : System.Windows.Forms.Form
	{
		#region フィールド
		private string password;
		private string path;
		#endregion
		
		#region イベント
		public Form7()
		{
			InitializeComponent();
			
			password = "ENCRYPTION_PASSWORD_PLACEHOLDER";
			path = Application.LocalUserAppDataPath + "\\address.txt";
			//アドレス帳はカンマ区切りの一覧をまとめて暗号化してある
			if(File.Exists(path))
			{
				StreamReader addfile = new StreamReader(path, Encoding.GetEncoding("Shift_JIS"));
				string str = addfile.ReadToEnd();
				addfile.Close();
				foreach(string s in Form1.DecryptString(str, password).Split(','))
				{
					if(s != "")
					{
						listBox1.Items.Add(s);
					}
				}
			}
		}
		
		//追加ボタン
		void Button1Click(object sender, System.EventArgs e)
		{
			string s = textBox1.Text.Trim();
			if(s != "" && !listBox1.Items.Contains(s))
			{
				listBox1.Items.Add(s);
			}
			textBox1.Text = "";
		}
		
		//削除ボタン
		void Button2Click(object sender, System.EventArgs e)
		{
			if(listBox1.SelectedIndex >= 0)
			{
				listBox1.Items.RemoveAt(listBox1.SelectedIndex);
			}
		}
		
		//保存ボタン：空の一覧はForm2が空のアドレスとして読むのでファイルを消す
		void Button3Click(object sender, System.EventArgs e)
		{
			string[] list = new string[listBox1.Items.Count];
			listBox1.Items.CopyTo(list, 0);
			if(list.Length == 0)
			{
				File.Delete(path);
			}
			else
			{
				StreamWriter strWrite = new StreamWriter(path, false, Encoding.GetEncoding("Shift_JIS"));
				strWrite.Write(Form1.EncryptString(string.Join(",", list), password));
				strWrite.Close();
			}
			this.Close();
		}
		#endregion
		
		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.listBox1 = new ListBox();
			this.textBox1 = new TextBox();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			this.SuspendLayout();
			this.listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listBox1.Location = new Point(10, 36);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new Size(300, 220);
			this.textBox1.Location = new Point(10, 9);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(300, 19);
			this.button1.Location = new Point(320, 8);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 21);
			this.button1.Text = "追加";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.Button1Click);
			this.button2.Location = new Point(320, 36);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 21);
			this.button2.Text = "削除";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.Button2Click);
			this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button3.Location = new Point(320, 235);
			this.button3.Name = "button3";
			this.button3.Size = new Size(75, 21);
			this.button3.Text = "保存";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new EventHandler(this.Button3Click);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(405, 266);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.Name = "Form7";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "アドレス帳整理";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private ListBox listBox1;
		private TextBox textBox1;
		private Button button1;
		private Button button2;
		private Button button3;
	}
}
