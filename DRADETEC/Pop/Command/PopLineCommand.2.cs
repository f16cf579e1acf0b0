/*
 * Reads text up to CRLF through GetMultiLineTitle into Line, and flags an error when the read
 * times out or returns null.
 */
namespace DRADETEC.Pop.Command
{
	internal class PopLineCommand : PopCommand
	{
		private string m_additionalTitle;

		public string Line { get { return m_additionalTitle; } }

		public PopLineCommand()
			: base( false, false )
		{
		}

		protected override void ReadSingleLine()
		{
			try
			{
				m_additionalTitle = GetMultiLineTitle( null, "\r\n" );
			}
			catch( DRADETEC.Net.TimeOutException )
			{
				m_hasError = true;
				return;
			}

			m_hasError = ( m_additionalTitle == null );
		}
	}
}
