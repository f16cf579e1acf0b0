/*
 * Builds a multipart body in memory: each held part is written with its own header fields between
 * boundary lines, then a closing boundary ends the body. MailWriter nests these, an alternative
 * inside a mixed one, and the Content-Type field carries the boundary the body uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>
	/// A multipart/mixed or multipart/alternative part holding other parts.
	/// </summary>
	internal class MultiPart : IPart
	{
		readonly string SubType;
		/// <summary>
		/// A new GUID per instance keeps the boundaries of nested multiparts distinct, so an inner
		/// boundary line never ends the outer part.
		/// </summary>
		readonly string Boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
		readonly List<IPart> Parts = new List<IPart>();

		internal MultiPart(string SubType, IPart First, IEnumerable<IPart> Rest)
		{
			this.SubType = SubType;
			Parts.Add(First);
			Parts.AddRange(Rest);
		}

		public HeaderCollection Headers
		{
			get
			{
				HeaderCollection Headers = new HeaderCollection();
				Headers.Add("Content-Type", "multipart/" + SubType + "; boundary=\"" + Boundary + "\"");
				return Headers;
			}
		}

		public Stream GetBodyStream()
		{
			MemoryStream Output = new MemoryStream();
			foreach (IPart Part in Parts)
			{
				MailWriter.WriteText(Output, "--" + Boundary + "\r\n");
				MailWriter.WritePart(Output, Part.Headers, Part);
				MailWriter.WriteText(Output, "\r\n");
			}
			MailWriter.WriteText(Output, "--" + Boundary + "--\r\n");
			// Rewound so that a caller's CopyTo reads from the first boundary, not from the end.
			Output.Position = 0;
			return Output;
		}
	}
}
