using DRADETEC.Smtp;

namespace DRADETEC.Smtp.Command
{
	/// <summary>
	/// SMTP サーバーからのレスポンスを受け取るコマンドクラスです。
	/// </summary>
	internal class ServerResponseCommand : SmtpCommand
	{
		/// <summary>
		/// サーバーからのレスポンスを得ます。
		/// </summary>
		public string Response
		{
			get { return jj; }
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public ServerResponseCommand()
		{
		}

		/// <summary>
		/// SMTP サーバーからのレスポンスを受け取ります。
		/// </summary>
		protected override bool TryReceive()
		{
			// bp with a null argument reports whether a reply arrived; only then is bm.oj read, so
			// a timeout never leaves a stale response.
			if (bp((string)null))
			{
				jj = bm.oj;
				return (jj != null);
			}
			else
			{
				// A missing reply is recorded as a timeout error with an empty command text, and
				// the attempt fails.
				bl = (new ResponseError(bm, string.Empty, "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。"));

				return false;
			}
		}
	}
}
