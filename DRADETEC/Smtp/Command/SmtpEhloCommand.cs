/*
 * Sends the EHLO command text built by the logon object, then parses the stored answer for a SIZE
 * limit and STARTTLS support. SendEhlo drives the flow: EHLOSendCommand gets the text from
 * ISmtpLogon.Greeting, and SetAnswerParam scans the answer with two patterns that match both final
 * "250 " and continued "250-" lines.
 */
using System.Text.RegularExpressions;
using DRADETEC.Net;

namespace DRADETEC.Smtp.Command
{
	internal class SmtpEhloCommand : SmtpCommand
	{
		private static Regex REX_SIZE = new Regex( "250( |-)SIZE *(?<SIZE>[\\d]+)", RegexOptions.Compiled );
		private static Regex REX_STLS = new Regex( "250( |-)STARTTLS", RegexOptions.Compiled );

		private ISmtpLogon m_logon;
		private string m_helo;
		private int m_size;
		private bool m_canTLS;

		public int MessageSizeLimit { get { return m_size; } }

		public bool SupportsStartTls { get { return m_canTLS; } }

		public string EhloResponse { get { return m_adata.answerData; } }

		public SmtpEhloCommand( ISmtpLogon logon, string helo )
		{
			m_logon	= logon;
			m_helo	= helo;
		}

		protected override bool SendEhlo()
		{
			if( EHLOSendCommand( m_helo ) == false )
			{
				m_timeOut	= true;
				return false;
			}

			SetAnswerParam( m_adata.answerData );
			return true;
		}

		private bool EHLOSendCommand( string hostName )
		{
			if( hostName == null )
			{
				// A null host name is reported as a timeout, so SendEhlo returns false.
				m_timeOut = true;
				return false;
			}

			string commandName = m_logon.Greeting( hostName );
			// A null command text counts as success without anything being sent.
			return ( commandName == null || SendCommand( commandName ) );
		}

		private void SetAnswerParam( string title )
		{
			Match match = REX_SIZE.Match( title );
			// No SIZE keyword, SIZE 0 or a SIZE beyond int means no limit: int.MaxValue; "250-SIZE 35882577" gives 35882577.
			int size;
			m_size = ( ( match.Success == false || !int.TryParse( match.Groups[ "SIZE" ].Value, out size ) || size == 0 ) ?
						int.MaxValue : size );

			match = REX_STLS.Match( title );
			m_canTLS = match.Success;
		}
	}
}
