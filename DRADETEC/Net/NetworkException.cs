/*
 * Internal exception type with only a parameterless constructor, so it carries no message.
 */
using System;

namespace DRADETEC.Net
{
	internal class NetworkException : Exception
	{
		internal NetworkException()
		{
		}
	}
}
