using DRADETEC;

namespace DRADETEC.Pop.Command
{
	/// <summary>
	/// LIST コマンドクラスです。
	/// </summary>
	internal class ListCommand : PopCommand
	{
		/// <summary>
		/// コマンドのレスポンスを得ます。
		/// </summary>
		public string ListResponse
		{
			get { return nn; }
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public ListCommand() : base(false, true)
		{
			nn = null;
		}

		/// <summary>
		/// POP サーバーからのレスポンスを受け取ります。
		/// </summary>
		protected override void ReceiveList()
		{
			// The size listing is multi-line, so reading stops at the terminating dot line.
			nn = bp("LIST", "\r\n.\r\n");
			// A null reply marks the command as failed.
			dx = (nn == null);
		}
	}
}
