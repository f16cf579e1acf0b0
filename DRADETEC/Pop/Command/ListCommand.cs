/*
 * Holds the reply to the POP3 LIST command; FetchList reads it up to the multi-line terminator
 * \r\n.\r\n and sets dx if nothing came back.
 */
namespace DRADETEC.Pop.Command
{
	internal class ListCommand : l
	{
		private string listData;

		public string ListData
		{
			get
			{
				return this.listData;
			}
		}

		public ListCommand() : base(false, true)
		{
			this.listData = null;
		}

		protected override void FetchList()
		{
			this.listData = base.bq("LIST", "\r\n.\r\n");
			this.dx = (this.listData == null);
		}
	}
}
