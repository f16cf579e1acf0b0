/*
 * Passes UIDL and the CRLF.CRLF terminator to GetMultiLineTitle and keeps the multi-line result in
 * UniqueIds; a null result marks the command as failed.
 */
namespace DRADETEC.Pop.Command
{
	internal class PopUidlCommand : PopCommand
	{
		private string m_addtional;

		public string UniqueIds { get { return m_addtional; } }

		public PopUidlCommand()
			: base( false, true )
		{
			m_addtional = null;
		}

		protected override void ReadUniqueIds()
		{
			m_addtional = GetMultiLineTitle( "UIDL", "\r\n.\r\n" );

			m_hasError = ( m_addtional == null );
		}
	}
}
