using System;

namespace DRADETEC.Writer
{
	/// <summary>
	/// Thrown when an attempt is made to create a mail address from a string.
	/// The string is not correctly parsed.
	/// </summary>
	public class StringIsNotMailAddressException : Exception
	{
		/// <summary>
		/// Only code inside this library can create this exception; the text passed in becomes its
		/// Message.
		/// </summary>
		internal StringIsNotMailAddressException(string Message) : base(Message)
		{
		}
	}
}
