namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// The context of the current call as the activities see it.
	/// </summary>
	public class Context
	{
		/// <summary>
		/// Id of the portal user who is signed in.
		/// </summary>
		public static int LoggedUserId
		{
			get { return ASPNetPortal.PortalSecurity.UserId; }
		}
	}
}
