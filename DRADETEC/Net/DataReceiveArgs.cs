using System;

namespace DRADETEC.Net
{
	/// <summary>
	/// Parameter for the event which occurs when data has been received.
	/// </summary>
	public class DataReceiveArgs : EventArgs
	{
		/// <summary>
		/// Length of data which has been received.
		/// </summary>
		public readonly int ReadLength;

		/// <summary>
		/// Constructor to create a new event argument given the read length
		/// </summary>
		/// <param name="ReadLength">Length of data received</param>
		public DataReceiveArgs(int ReadLength)
		{
			this.ReadLength = ReadLength;
		}
	}
}
