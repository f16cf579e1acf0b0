/*
 * Reads one status line from the server without sending a command text, and marks the command as
 * failed on a network error or an empty result.
 */
using DRADETEC.Net;

namespace DRADETEC.Pop.Command
{
    /// <summary>
    /// ステータス行。
    /// </summary>
    internal class PopStatusCommand : PopCommand
    {
        private string statusLine;

        /// <summary>
        /// ステータスコードを除いたレスポンスの文字列表現を取得する。
        /// </summary>
        public string StatusLine { get { return statusLine; } }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public PopStatusCommand() : base(false, false) { }

        /// <summary>
        /// サーバーからのステータス行を受信する。
        /// </summary>
        /// <remarks>
        /// 外部から使用しないこと。
        /// </remarks>
        protected override void ExecuteStatus()
        {
            try
            {
                // A null command with a CRLF terminator reads one line only.
                statusLine = SendCommand(null, "\r\n");
            }
            catch (NetworkException)
            {
                // On a NetworkException, the method returns before the null check, so the failure
                // is recorded here.
                Failed = true;

                return;
            }
            
            Failed = statusLine == null;
        }
    }
}
