/*
 * Abstract command base that passes both flags to its base class and defines the CRLF and
 * CRLF-dot-CRLF terminator strings.
 */
using System.Net.Sockets;

namespace DRADETEC.Pop.Command
{
	internal abstract class MultiLineCommand : a.ProtocolCommand
	{
		protected const string Newline = "\r\n";
		protected const string MultiLineTerminator = "\r\n.\r\n";
		public MultiLineCommand(bool IsPipeline,bool IsMulti) : base(IsPipeline,IsMulti)
		{
		}
	}
}
