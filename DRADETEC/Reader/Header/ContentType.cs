using System;

namespace DRADETEC.Reader.Header
{
	/// <summary>
	/// The media type of a message or a part.
	/// </summary>
	public class ContentType
	{
		/// <summary>
		/// Top-level media types.
		/// </summary>
		public enum MIMETypes
		{
			Text,
			Multipart,
			MultiPart = Multipart,
			Other
		}

		private MIMETypes types;

		internal ContentType(string Value)
		{
			// No Content-Type means text/plain.
			if(Value == null){
				types = MIMETypes.Text;
			}else if(!Enum.TryParse(Value.Split('/', ';')[0].Trim(), true, out types)){
				types = MIMETypes.Other;
			}
		}

		/// <summary>
		/// The top-level type.
		/// </summary>
		public MIMETypes Types{
			get{ return types; }
		}
	}
}
