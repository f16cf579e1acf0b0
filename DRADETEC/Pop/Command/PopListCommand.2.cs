/*
 * Passes LIST and the CRLF.CRLF terminator to GetMultiLineTitle and keeps the multi-line result in
 * Listing; a null result marks the command as failed.
 */
namespace DRADETEC.Pop.Command
{
	internal class PopListCommand : PopCommand
	{
		private string m_addtional;

		public string Listing { get { return m_addtional; } }

		public PopListCommand()
			: base( false, true )
		{
			m_addtional = null;
		}

		protected override void ReadListing()
		{
			m_addtional = GetMultiLineTitle( "LIST", "\r\n.\r\n" );

			m_hasError = ( m_addtional == null );
		}
	}
}
