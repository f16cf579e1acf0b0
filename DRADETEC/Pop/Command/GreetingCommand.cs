using DRADETEC.Net;

namespace DRADETEC.Pop.Command
{
	/// <summary>
	/// 接続時のサーバーの挨拶を受け取るクラスです。
	/// </summary>
	internal class GreetingCommand : PopCommand
	{
		/// <summary>
		/// サーバーの挨拶のレスポンスを得ます。
		/// </summary>
		public string GreetingResponse
		{
			get { return np; }
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public GreetingCommand() : base(false, false)
		{
		}

		/// <summary>
		/// POP サーバーからのレスポンスを受け取ります。
		/// </summary>
		protected override void ReceiveGreeting()
		{
			try
			{
				// The greeting is one line, so reading stops at the first CRLF.
				np = bp((string)null, "\r\n");
			}
			catch (NetworkException)
			{
				// A network failure counts as a missing greeting: the error flag is set instead of
				// letting the exception escape.
				dx = true;
				return;
			}
			dx = (np == null);
		}
	}
}
