using System;

namespace DRADETEC.Smtp.Command
{
    /// <summary>
    /// サーバーからのレスポンス。
    /// </summary>
    internal class SmtpResponseCommand : SmtpCommand
    {
        private string responseText;

        /// <summary>
        /// ステータスコードを除いたレスポンスの文字列表現を取得する。
        /// </summary>
        public string Response { get { return responseText; } }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public SmtpResponseCommand() : base() { }

        /// <summary>
        /// サーバーからのレスポンスを受信する。
        /// </summary>
        /// <returns>
        /// レスポンスの受信に成功したら true、否なら false。
        /// </returns>
        /// <remarks>
        /// 外部から使用しないこと。
        /// </remarks>
        protected override bool TryReadResponse()
        {
            if (ProcessResponse(null))
            {
                responseText = Session.ResponseText;

                // A reply can be received yet carry no text; that case still counts as a failure,
                // but without setting Error.
                return responseText != null;
            }

            // Only reached when ProcessResponse fails, which is reported as a timeout with no
            // response.
            Error = new CommandError(Session, String.Empty, "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。");

            return false;
        }
    }
}
