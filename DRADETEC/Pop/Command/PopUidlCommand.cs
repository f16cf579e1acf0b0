/*
 * Sends UIDL and reads the reply up to the CRLF dot CRLF terminator, exposing the raw text through
 * UidlResponse.
 */
namespace DRADETEC.Pop.Command
{
    internal class PopUidlCommand : PopCommandBase
    {
        private string uidlText;

        public PopUidlCommand() : base(false, true)
        {
            this.uidlText = null;
        }

        protected override void ReadResponse()
        {
            this.uidlText = base.SendCommand("UIDL", "\r\n.\r\n");
            // A null reply marks the command as failed.
            base.HasError = this.uidlText == null;
        }

        public string UidlResponse
        {
            get
            {
                return this.uidlText;
            }
        }
    }
}
