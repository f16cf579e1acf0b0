/*
 * Reads a server reply without sending a command, copying the connection's last response into
 * ResponseText.
 */
namespace DRADETEC.Smtp.Command
{
    internal class SmtpResponseCommand : SmtpCommandBase
    {
        public SmtpResponseCommand()
        {
        }

        protected override bool TryReadResponse()
        {
            if (base.ReceiveResponse(null))
            {
                base.ResponseText = base.Connection.LastResponse;
                // A reply whose LastResponse is null fails without setting Error.
                return (base.ResponseText != null);
            }
            // Records a timeout error when no reply arrives.
            base.Error = new CommandError(base.Connection, "", "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。");
            return false;
        }

        public string Response
        {
            get
            {
                return base.ResponseText;
            }
        }
    }
}
