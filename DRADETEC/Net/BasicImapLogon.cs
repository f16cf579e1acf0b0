namespace DRADETEC.Net
{
	/// <summary>User name and password for the IMAP LOGIN command.</summary>
	public class BasicImapLogon
	{
		internal readonly string UserName;
		internal readonly string Password;

		public BasicImapLogon(string UserName, string Password)
		{
			this.UserName = UserName;
			this.Password = Password;
		}
	}
}
