using System.IO;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>
	/// One MIME part: its header fields and its body, already transfer-encoded.
	/// </summary>
	public interface IPart
	{
		HeaderCollection Headers { get; }

		Stream GetBodyStream();
	}
}
