namespace DRADETEC.Net
{
	/// <summary>
	/// User name and password for the POP3 USER/PASS logon.
	/// </summary>
	public class BasicPopLogon
	{
		internal readonly string User;
		internal readonly string Password;

		public BasicPopLogon(string User, string Password)
		{
			this.User = User;
			this.Password = Password;
		}
	}
}
