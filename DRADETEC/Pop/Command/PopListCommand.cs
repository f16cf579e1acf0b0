/*
 * Sends LIST and reads the reply up to the CRLF dot CRLF terminator, exposing the raw text through
 * ListResponse.
 */
namespace DRADETEC.Pop.Command
{
    internal class PopListCommand : PopCommandBase
    {
        private string listText;

        public PopListCommand() : base(false, true)
        {
            this.listText = null;
        }

        protected override void ReadResponse()
        {
            this.listText = base.SendCommand("LIST", "\r\n.\r\n");
            // A null reply marks the command as failed.
            base.HasError = this.listText == null;
        }

        public string ListResponse
        {
            get
            {
                return this.listText;
            }
        }
    }
}
