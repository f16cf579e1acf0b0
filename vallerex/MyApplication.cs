using System.Windows.Forms;

namespace vallerex
{
    /// <summary>
    /// アプリケーションのデータフォルダ（Form2 が Application.LocalUserAppDataPath として読むのと同じ場所）
    /// </summary>
    public static class MyApplication
    {
        public static string LocalUserAppDataPath
        {
            get { return Application.LocalUserAppDataPath; }
        }
    }
}
