/*
 * Reads one SMTP server response; on success the text comes from bn.om, and otherwise bm receives
 * a timeout error and false is returned.
 */
namespace DRADETEC.Smtp.Command
{
	internal class ReadResponseCommand : a
	{
		private string responseText;

		public string ResponseText
		{
			get
			{
				return this.responseText;
			}
		}

		public ReadResponseCommand()
		{
		}

		protected override bool TryReadResponse()
		{
			if (base.bq(null))
			{
				this.responseText = this.bn.om;
				// Success still requires non-null text.
				return this.responseText != null;
			}
			this.bm = new b(this.bn, string.Empty, "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。");
			return false;
		}
	}
}
