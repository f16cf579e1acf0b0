using DRADETEC;

namespace DRADETEC.Pop.Command
{
	/// <summary>
	/// UIDL コマンドクラスです。
	/// </summary>
	internal class UidlCommand : PopCommand
	{
		/// <summary>
		/// コマンドのレスポンスを得ます。
		/// </summary>
		public string UidlResponse
		{
			get { return nf; }
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public UidlCommand() : base(false, true)
		{
			nf = null;
		}

		/// <summary>
		/// POP サーバーからのレスポンスを受け取ります。
		/// </summary>
		protected override void ReceiveUidl()
		{
			// The multi-line listing ends at a line holding a single dot, so reading stops at
			// CRLF, dot, CRLF.
			nf = bp("UIDL", "\r\n.\r\n");
			// A null reply marks the command as failed.
			dx = (nf == null);
		}
	}
}
