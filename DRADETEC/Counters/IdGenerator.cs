using System.Threading;

namespace Counters
{
	internal class IdGenerator

	{
		int Id;
		public string NextId(){
			// The counter is advanced atomically, and the value it was advanced to is the one formatted.
			int Next = Interlocked.Increment(ref Id);
			// At least two hex digits, left-padded to four, then a space: 10 gives "000a ". Values
			// above 0xffff produce more than four digits.
			return Next.ToString("x2").PadLeft(4,'0') + " ";
		}
	}
}
