/*
 * Shared mail constants: the iso-2022-jp charset name and its Encoding, tab and CRLF strings, and
 * a mail address pattern.
 */
using System.Text;

namespace DRADETEC
{
	internal class MailConstants
	{
		internal static string Charset = "iso-2022-jp";
		internal static Encoding CharsetEncoding = Encoding.GetEncoding(Charset);

		internal static string Tab = "\t";
		internal static string CrLf = "\r\n";

		const string AddressChars		= @"\w!#\$%&'\*\+\-/=\?\^_`\{\|\}\~";
		const string AddressCharsQ		= @"\w!#\$%&'\*\+\-/=\?\^_`\{\|\}\~\(\)\<\>\[\]:;@\.";
		const string AddressLocalPartQuote	= @"""([" + AddressCharsQ + @"]|\\ |\\""|\\\\)*""";
		
		/// <summary>
		/// The address pattern is dot-separated atoms or a quoted local part, then @, then at least
		/// two dot-separated domain labels.
		/// </summary>
		static string AddressString =
		  "^" + "([" + AddressChars + @"]+(\.[" + AddressChars + "]+)*" + "|" + AddressLocalPartQuote + ")" + @"@" + 
		  @"[\w-]+" + @"(\.[\w-]+)+" ;
	}
}
