/*
 * Event arguments carrying a data length and a total length, both fixed by the internal
 * constructor.
 */
using System;

namespace DRADETEC.Net
{
	public class DataForwardArgs : EventArgs
	{
		public readonly int DataLength;
		public readonly int TotalLength;

		internal DataForwardArgs(int DataLength,int TotalLength)
		{
			this.DataLength = DataLength;
			this.TotalLength = TotalLength;
		}
	}
}
