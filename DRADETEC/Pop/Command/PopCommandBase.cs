namespace DRADETEC.Pop.Command
{
    using System.Text;
    using DRADETEC.Net;

    /// <summary>
    /// Base of the POP3 commands: sends one command on the shared connection and reads its reply.
    /// </summary>
    internal abstract class PopCommandBase
    {
        private readonly bool isMultiLine;
        private Connection connection;

        /// <summary>True when the server answered -ERR or gave no reply.</summary>
        internal bool HasError;

        /// <summary>
        /// isPipeline: sent without waiting for earlier replies (not used by this client);
        /// isMultiLine: the +OK line is followed by lines up to the lone dot line.
        /// </summary>
        protected PopCommandBase(bool isPipeline, bool isMultiLine)
        {
            this.isMultiLine = isMultiLine;
        }

        /// <summary>Runs the command on the connection; false when it failed.</summary>
        internal bool Execute(Connection connection)
        {
            this.connection = connection;
            this.ReadResponse();
            return !this.HasError;
        }

        protected abstract void ReadResponse();

        /// <summary>
        /// Sends the command (nothing when it is null) and returns the reply read up to the
        /// terminator, without it; null on -ERR. A multi-line reply is read only after +OK.
        /// </summary>
        protected string SendCommand(string command, string terminator)
        {
            if (command != null)
            {
                this.connection.WriteLine(command);
            }
            string status = this.connection.ReadLine();
            if (!status.StartsWith("+OK"))
            {
                return null;
            }
            if (!this.isMultiLine)
            {
                return status;
            }
            StringBuilder reply = new StringBuilder(status).Append("\r\n");
            while (!reply.ToString().EndsWith(terminator))
            {
                reply.Append(this.connection.ReadUntil("\r\n", false)).Append("\r\n");
            }
            return reply.ToString(0, reply.Length - terminator.Length);
        }
    }
}
