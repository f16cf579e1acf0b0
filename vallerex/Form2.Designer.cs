using System.Drawing;
using System.Windows.Forms;

namespace vallerex
{
    partial class Form2
    {
        // 設定ファイルから読んだ値
        private string password;
        private string[] receiveData;
        private string[] receiveDatafwre;
        private string selected_setting;
        private string ID;
        private string pass;
        private string sender;
        private string smtpServer;
        private int smtpPort;
        private bool use_ssl;
        private bool use_tls;
        private bool use_certification;
        // 検索ワード・検索拡張子
        private string kensakuword;
        private string kensakuwcard;
        private string[] searchword;
        private string[] searchwcard;
        private int cnt;
        private int wcnt;
        // アドレス帳
        private string[] address;
        private int address_cnt;
        // HTML 本文
        private string temp_mailBody;
        private string save_html;
        private string reload_html;
        private string html_mailBody;
        private string initial_body;
        private bool fw_flg;
        private bool rld_flg;
        private bool send_flg;

        private static string DecryptString(string sourceString, string password) { return Form1.DecryptString(sourceString, password); }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.txSender = new TextBox();
            this.textBox3 = new TextBox();
            this.textBox4 = new TextBox();
            this.textBox5 = new TextBox();
            this.groupBox1 = new GroupBox();
            this.textToAddressCombo = new ComboBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.textSubject = new TextBox();
            this.textBody = new TextBox();
            this.listBox1 = new ListBox();
            this.listBox2 = new ListBox();
            this.listBox3 = new ListBox();
            this.button1 = new Button();
            this.textBox2 = new TextBox();
            this.textBox7 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.button2 = new Button();
            this.webBrowser1 = new WebBrowser();
            this.txtAddress = new TextBox();
            this.txPort = new TextBox();
            this.txtUserID = new TextBox();
            this.txtPassword = new TextBox();
            this.richTextBox1 = new RichTextBox();
            this.btnSend = new Button();
            this.textBox1 = new TextBox();
            this.textBox9 = new TextBox();
            this.saveFileDialog1 = new SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 差出人・宛先・CC・BCC
            // 
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "差出人";
            this.txSender.Location = new Point(85, 12);
            this.txSender.Size = new Size(385, 23);
            this.txSender.ReadOnly = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Size = new Size(70, 20);
            this.label2.Text = "宛先";
            this.textBox3.Location = new Point(85, 41);
            this.textBox3.Size = new Size(385, 23);
            this.label3.Location = new Point(12, 73);
            this.label3.Size = new Size(70, 20);
            this.label3.Text = "CC";
            this.textBox4.Location = new Point(85, 70);
            this.textBox4.Multiline = true;
            this.textBox4.ScrollBars = ScrollBars.Vertical;
            this.textBox4.Size = new Size(385, 40);
            this.label4.Location = new Point(12, 119);
            this.label4.Size = new Size(70, 20);
            this.label4.Text = "BCC";
            this.textBox5.Location = new Point(85, 116);
            this.textBox5.Multiline = true;
            this.textBox5.ScrollBars = ScrollBars.Vertical;
            this.textBox5.Size = new Size(385, 40);
            // 
            // groupBox1 アドレス帳
            // 
            this.groupBox1.Controls.Add(this.textToAddressCombo);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Location = new Point(12, 162);
            this.groupBox1.Size = new Size(458, 52);
            this.groupBox1.Text = "アドレス帳";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            this.textToAddressCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.textToAddressCombo.Location = new Point(8, 20);
            this.textToAddressCombo.Size = new Size(250, 23);
            this.textToAddressCombo.SelectedIndexChanged += new System.EventHandler(this.textToAddressCombo_SelectedIndexChanged);
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new Point(268, 20);
            this.radioButton1.Size = new Size(60, 24);
            this.radioButton1.Text = "宛先";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton2.Location = new Point(330, 20);
            this.radioButton2.Size = new Size(55, 24);
            this.radioButton2.Text = "CC";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            this.radioButton3.Location = new Point(390, 20);
            this.radioButton3.Size = new Size(60, 24);
            this.radioButton3.Text = "BCC";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // 件名・本文
            // 
            this.label5.Location = new Point(12, 225);
            this.label5.Size = new Size(70, 20);
            this.label5.Text = "件名";
            this.textSubject.Location = new Point(85, 222);
            this.textSubject.Size = new Size(385, 23);
            this.textBody.Location = new Point(12, 251);
            this.textBody.Multiline = true;
            this.textBody.ScrollBars = ScrollBars.Both;
            this.textBody.Size = new Size(458, 240);
            // 
            // 添付ファイル（listBox2 に名前、listBox1 に元の場所、listBox3 は展開したファイル）
            // 
            this.label6.Location = new Point(12, 500);
            this.label6.Size = new Size(70, 20);
            this.label6.Text = "添付";
            this.listBox2.Location = new Point(85, 497);
            this.listBox2.Size = new Size(295, 64);
            this.listBox2.DoubleClick += new System.EventHandler(this.listBox2_DoubleClick);
            this.listBox1.Location = new Point(85, 497);
            this.listBox1.Size = new Size(295, 64);
            this.listBox1.Visible = false;
            this.listBox1.MouseDoubleClick += new MouseEventHandler(this.listBox1_MouseDoubleClick);
            this.listBox3.Location = new Point(85, 497);
            this.listBox3.Size = new Size(295, 64);
            this.listBox3.Visible = false;
            this.button1.Location = new Point(388, 497);
            this.button1.Size = new Size(82, 28);
            this.button1.Text = "添付追加";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // 検索ワード・検索拡張子
            // 
            this.label7.Location = new Point(12, 573);
            this.label7.Size = new Size(70, 20);
            this.label7.Text = "検索語";
            this.textBox2.Location = new Point(85, 570);
            this.textBox2.Size = new Size(160, 23);
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.label8.Location = new Point(252, 573);
            this.label8.Size = new Size(60, 20);
            this.label8.Text = "拡張子";
            this.textBox7.Location = new Point(315, 570);
            this.textBox7.Size = new Size(155, 23);
            this.textBox7.TextChanged += new System.EventHandler(this.textBox7_TextChanged);
            // 
            // HTML 表示と色・保存
            // 
            this.label9.Location = new Point(485, 15);
            this.label9.Size = new Size(55, 20);
            this.label9.Text = "背景色";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(540, 12);
            this.comboBox1.Size = new Size(90, 23);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label10.Location = new Point(640, 15);
            this.label10.Size = new Size(55, 20);
            this.label10.Text = "文字色";
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new Point(695, 12);
            this.comboBox2.Size = new Size(90, 23);
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.button2.Location = new Point(795, 10);
            this.button2.Size = new Size(90, 28);
            this.button2.Text = "HTML保存";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.webBrowser1.Location = new Point(485, 41);
            this.webBrowser1.Size = new Size(400, 290);
            this.saveFileDialog1.Filter = "HTML(*.html)|*.html|All Files(*.*)|*.*";
            // 
            // 送信サーバーの設定（設定ファイルの値）
            // 
            this.label11.Location = new Point(485, 343);
            this.label11.Size = new Size(90, 20);
            this.label11.Text = "送信サーバー";
            this.txtAddress.Location = new Point(580, 340);
            this.txtAddress.Size = new Size(200, 23);
            this.label12.Location = new Point(790, 343);
            this.label12.Size = new Size(45, 20);
            this.label12.Text = "ポート";
            this.txPort.Location = new Point(835, 340);
            this.txPort.Size = new Size(50, 23);
            this.label13.Location = new Point(485, 372);
            this.label13.Size = new Size(90, 20);
            this.label13.Text = "ユーザーID";
            this.txtUserID.Location = new Point(580, 369);
            this.txtUserID.Size = new Size(305, 23);
            this.label14.Location = new Point(485, 401);
            this.label14.Size = new Size(90, 20);
            this.label14.Text = "パスワード";
            this.txtPassword.Location = new Point(580, 398);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(305, 23);
            // 
            // 通信ログと送信ボタン
            // 
            this.label15.Location = new Point(485, 430);
            this.label15.Size = new Size(90, 20);
            this.label15.Text = "通信ログ";
            this.richTextBox1.Location = new Point(485, 451);
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new Size(400, 110);
            this.btnSend.Location = new Point(785, 567);
            this.btnSend.Size = new Size(100, 30);
            this.btnSend.Text = "送信";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // textBox1 (xdoc2txt の出力), textBox9 (HTML の一時置き場)
            // 
            this.textBox1.Multiline = true;
            this.textBox1.Visible = false;
            this.textBox9.Multiline = true;
            this.textBox9.Visible = false;
            // 
            // Form2
            // 
            this.ClientSize = new Size(897, 605);
            this.Controls.AddRange(new Control[] {
                this.label1, this.txSender, this.label2, this.textBox3, this.label3, this.textBox4, this.label4, this.textBox5,
                this.groupBox1, this.label5, this.textSubject, this.textBody, this.label6, this.listBox2, this.listBox1, this.listBox3,
                this.button1, this.label7, this.textBox2, this.label8, this.textBox7, this.label9, this.comboBox1, this.label10,
                this.comboBox2, this.button2, this.webBrowser1, this.label11, this.txtAddress, this.label12, this.txPort, this.label13,
                this.txtUserID, this.label14, this.txtPassword, this.label15, this.richTextBox1, this.btnSend, this.textBox1, this.textBox9 });
            this.Name = "Form2";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "メール作成";
            this.FormClosing += new FormClosingEventHandler(this.Form2_FormClosing);
            this.Shown += new System.EventHandler(this.Form2_Shown);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private TextBox txSender;
        private TextBox textBox3;
        private TextBox textBox4;
        private TextBox textBox5;
        private GroupBox groupBox1;
        private ComboBox textToAddressCombo;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private TextBox textSubject;
        private TextBox textBody;
        private ListBox listBox1;
        private ListBox listBox2;
        private ListBox listBox3;
        private Button button1;
        private TextBox textBox2;
        private TextBox textBox7;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Button button2;
        private WebBrowser webBrowser1;
        private TextBox txtAddress;
        private TextBox txPort;
        private TextBox txtUserID;
        private TextBox txtPassword;
        private RichTextBox richTextBox1;
        private Button btnSend;
        private TextBox textBox1;
        private TextBox textBox9;
        private SaveFileDialog saveFileDialog1;
    }
}
