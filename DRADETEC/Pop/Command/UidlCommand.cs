/*
 * Holds the reply to the POP3 UIDL command; FetchUidl reads it up to \r\n.\r\n and sets dx when
 * the result is null.
 */
namespace DRADETEC.Pop.Command
{
	internal class UidlCommand : l
	{
		private string uidlData;

		public string UidlData
		{
			get
			{
				return this.uidlData;
			}
		}

		public UidlCommand() : base(false, true)
		{
			this.uidlData = null;
		}

		protected override void FetchUidl()
		{
			this.uidlData = base.bq("UIDL", "\r\n.\r\n");
			this.dx = (this.uidlData == null);
		}
	}
}
