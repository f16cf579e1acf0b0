namespace DRADETEC.Writer.Header
{
	/// <summary>
	/// One header field to write: its name and its data, already encoded.
	/// </summary>
	public class HeaderString
	{
		public readonly string Name;
		public readonly string Data;

		internal HeaderString(string Name, string Data)
		{
			this.Name = Name;
			this.Data = Data;
		}
	}
}
