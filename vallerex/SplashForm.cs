using System.Drawing;
using System.Windows.Forms;

namespace vallerex
{
    /// <summary>
    /// 起動・終了時の進み具合を表示するスプラッシュ
    /// </summary>
    public class SplashForm : Form
    {
        private PictureBox pictureBox1 = new PictureBox();
        private Label label1 = new Label();
        private Label label2 = new Label();

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 150);
            pictureBox1.SetBounds(0, 0, 300, 100);
            label1.SetBounds(8, 104, 284, 20);
            label2.SetBounds(8, 126, 284, 20);
            Controls.AddRange(new Control[] { pictureBox1, label1, label2 });
            SelectImage = 0;
        }

        // 表示する絵の番号（Form1 は 0〜9 の乱数を渡す）
        public int SelectImage
        {
            set
            {
                if (value == 0) pictureBox1.Image = Properties.Resources.new_rakko;
                else if (value % 2 == 1) pictureBox1.Image = Properties.Resources.title;
                else pictureBox1.Image = Properties.Resources.title1;
            }
        }

        public string ProgressMsg
        {
            set { label1.Text = value; }
        }

        public string ProgressMsg1
        {
            set { label2.Text = value; }
        }
    }
}
