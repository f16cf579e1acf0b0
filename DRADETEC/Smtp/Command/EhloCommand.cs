/*
 * Drives an SMTP logon exchange. ProcessLogon passes each response text to the logon object, then
 * clears the session response and processes the code and text it returns. The resulting session
 * text goes back to the logon object, and the loop ends when it reports that no step remains or
 * the text becomes null.
 */
using System;
using System.Text.RegularExpressions;
using DRADETEC.Net;

namespace DRADETEC.Smtp.Command
{
    /// <summary>
    /// Ehlo。
    /// </summary>
    internal class EhloCommand : SmtpCommand
    {
        private Regex sizePattern;

        private ISmtpLogon logon;

        private string from;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="client">
        /// クライアント オブジェクト。
        /// </param>
        /// <param name="from">
        /// コマンドに指定する文字列。
        /// </param>
        public EhloCommand(ISmtpLogon client, string from) : base()
        {
            // Matches a 250 line with a space or hyphen after the code; for example, "250-SIZE
            // 1000" captures "1000" as SIZE.
            this.sizePattern = new Regex("250( |\\-)SIZE *(?<SIZE>[\\d]+)", RegexOptions.Compiled);

            this.logon = client;
            this.from = from;
        }

        /// <summary>
        /// 接続処理を行い、サーバーからのレスポンスを処理する。
        /// </summary>
        /// <param name="data">
        /// 接続処理に渡す文字列。
        /// </param>
        /// <returns>
        /// 接続処理が完了したら true、否なら false。
        /// </returns>
        /// <remarks>
        /// 外部から使用しないこと。
        /// </remarks>
        private bool ProcessLogon(string data)
        {
            while (data != null)
            {
                // A false return means the logon finished, which counts as success.
                if (!this.logon.Connection(data, out string code, out string text))
                {
                    return true;
                }

                this.Session.ClearResponse();
                
                if (!ProcessResponse(code, text))
                {
                    Error = new CommandError(Session, String.Empty, "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。");

                    return false;
                }

                data = this.Session.ResponseText;
            }

            // The session text ran out before the logon finished, so this is a failure.
            return false;
        }
    }
}
