/*
 * Defines a POP command that passes false and true to the PopCommand base and starts with a null
 * response.
 */
namespace DRADETEC.Pop.Command
{
    /// <summary>
    /// Noop。
    /// </summary>
    internal class PopNoopCommand : PopCommand
    {
        private string response;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public PopNoopCommand() : base(false, true)
        {
            response = null;
        }
    }
}
