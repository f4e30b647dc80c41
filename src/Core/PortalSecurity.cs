/*
 * Returns the role name it receives, unchanged.
 */
namespace Core
{
	public class PortalSecurity
	{
		public static string PatchAdminsRole(string role)
		{
			return role;
		}
	}
}
