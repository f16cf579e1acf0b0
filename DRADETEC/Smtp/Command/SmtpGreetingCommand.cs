/*
 * Reads the server's opening answer by calling SendCommand with no command and keeps the answer
 * text in Greeting; null text counts as failure.
 */
using DRADETEC.Text;

namespace DRADETEC.Smtp.Command
{
	internal class SmtpGreetingCommand : SmtpCommand
	{
		private string m_greeting;

		public string Greeting { get { return m_greeting; } }

		public SmtpGreetingCommand()
		{
		}

		protected override bool ReadGreeting()
		{
			if( SendCommand( null ) == false )
			{
				// When there is no response, an error answer carrying a timeout message is stored
				// before returning false.
				m_answer = new SmtpResponseError( m_adata, string.Empty, "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。" );
				return false;
			}

			m_greeting = m_adata.answerData;
			return ( m_greeting != null );
		}
	}
}
