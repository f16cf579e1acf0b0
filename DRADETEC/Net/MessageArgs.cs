using System;

namespace DRADETEC.Net
{
	/// <summary>
	/// Argments to provide a message and type to pass to an event
	/// </summary>
	public class MessageArgs : EventArgs
	{
		/// <summary>Reference to the message of the event</summary>
		public readonly string Message;
		/// <summary>Reference to the type of message as defined by <see cref="MessageTypes"/></summary>
		public readonly MessageTypes Type;
		/// <summary>Reference to the date of the message used for timing only</summary>
		public readonly DateTime Date;

		/// <summary>
		/// Constructor to create a new message 
		/// </summary>
		/// <param name="Message">Message passed</param>
		/// <param name="Type">Type of the message passed</param>
		public MessageArgs(string Message,MessageTypes Type)
		{
			this.Message = Message;
			this.Type = Type;
			// The time is taken when the event data is built, in local time, not when the message
			// is shown.
			Date = DateTime.Now;
		}
	}
}
