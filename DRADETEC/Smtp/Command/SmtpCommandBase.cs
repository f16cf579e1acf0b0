namespace DRADETEC.Smtp.Command
{
    using DRADETEC.Net;

    /// <summary>
    /// Base of the SMTP commands: reads a reply on the shared connection.
    /// </summary>
    internal abstract class SmtpCommandBase
    {
        protected Connection Connection;

        /// <summary>The reply read, all its lines.</summary>
        protected string ResponseText;

        /// <summary>Set when no reply came.</summary>
        internal CommandError Error;

        /// <summary>Runs the command on the connection; false when it failed.</summary>
        internal bool Execute(Connection connection)
        {
            this.Connection = connection;
            return this.TryReadResponse();
        }

        protected abstract bool TryReadResponse();

        /// <summary>
        /// Sends the command (nothing when it is null) and reads the reply, every line of a
        /// multi-line one ("250-..." up to "250 ..."), into Connection.LastResponse; false when
        /// no reply came.
        /// </summary>
        protected bool ReceiveResponse(string command)
        {
            try
            {
                if (command != null)
                {
                    this.Connection.WriteLine(command);
                }
                string line = this.Connection.ReadLine();
                string reply = line;
                while (line.Length > 3 && line[3] == '-')
                {
                    line = this.Connection.ReadLine();
                    reply += "\r\n" + line;
                }
                this.Connection.LastResponse = reply;
                return true;
            }
            catch (NetworkException)
            {
                return false;
            }
        }
    }
}
