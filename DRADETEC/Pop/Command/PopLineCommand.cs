/*
 * Reads one CRLF-terminated reply line without sending command text, keeping it for LineResponse
 * and setting HasError when reading fails.
 */
namespace DRADETEC.Pop.Command
{
    using DRADETEC.Net;

    internal class PopLineCommand : PopCommandBase
    {
        private string lineText;

        public PopLineCommand() : base(false, false)
        {
        }

        protected override void ReadResponse()
        {
            try
            {
                this.lineText = base.SendCommand(null, "\r\n");
            }
            catch (NetworkException)
            {
                // A NetworkException is reported through HasError instead of propagating to the
                // caller.
                base.HasError = true;
                return;
            }
            // A null reply also counts as failure.
            base.HasError = this.lineText == null;
        }

        public string LineResponse
        {
            get
            {
                return this.lineText;
            }
        }
    }
}
