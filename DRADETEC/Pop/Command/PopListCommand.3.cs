namespace DRADETEC.Pop.Command
{
    /// <summary>
    /// List。
    /// </summary>
    internal class PopListCommand : PopCommand
    {
        private string listData;

        /// <summary>
        /// ステータスコードを除いたレスポンスの文字列表現を取得する。
        /// </summary>
        public string ListData { get { return listData; } }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public PopListCommand() : base(false, true)
        {
            listData = null;
        }

        /// <summary>
        /// LISTコマンドを送信する。
        /// </summary>
        /// <remarks>
        /// 外部から使用しないこと。
        /// </remarks>
        protected override void ExecuteList()
        {
            // The list reply spans several lines and ends with a line holding a single dot, so it
            // reads up to CRLF dot CRLF.
            listData = SendCommand("LIST", "\r\n.\r\n");
            // A null reply marks the command as failed.
            Failed = listData == null;
        }
    }
}
