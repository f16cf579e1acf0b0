/*
 * Captures one CRLF-ended line, passing null rather than a command name, and sets dx when the
 * result is null or DRADETEC.Net.p is thrown.
 */
namespace DRADETEC.Pop.Command
{
	internal class SingleLineCommand : l
	{
		private string lineData;

		public string LineData
		{
			get
			{
				return this.lineData;
			}
		}

		public SingleLineCommand() : base(false, false)
		{
		}

		protected override void FetchLine()
		{
			try
			{
				this.lineData = base.bq(null, "\r\n");
			}
			catch (DRADETEC.Net.p)
			{
				// On the exception, lineData keeps its previous value.
				this.dx = true;
				return;
			}
			this.dx = (this.lineData == null);
		}
	}
}
