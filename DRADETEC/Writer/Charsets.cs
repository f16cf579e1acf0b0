namespace DRADETEC.Writer
{
	/// <summary>Character sets of a <see cref="TextPart"/>.</summary>
	public enum Charsets { US_ASCII, ISO_2022_JP }

	/// <summary>Content-Transfer-Encodings of a <see cref="TextPart"/>.</summary>
	public enum ContentTransferEncodings { SevenBit, Base64 }
}
