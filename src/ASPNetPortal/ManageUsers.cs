namespace ASPNetPortal
{
	/// <summary>
	/// The page of the portal's users (the users and their roles are kept by the manager program).
	/// </summary>
	public class ManageUsers : Portal
	{
	}
}
