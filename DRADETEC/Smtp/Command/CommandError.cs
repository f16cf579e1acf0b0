namespace DRADETEC.Smtp.Command
{
    using DRADETEC.Net;

    /// <summary>
    /// A command that failed, with the message to show.
    /// </summary>
    internal class CommandError
    {
        internal readonly string Message;

        internal CommandError(Connection connection, string command, string message)
        {
            this.Message = message;
        }
    }
}
