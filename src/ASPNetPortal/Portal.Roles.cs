namespace ASPNetPortal
{
	public partial class Portal
	{
		/// <summary>
		/// Roles of the signed-in user of this request.
		/// </summary>
		public string[] UserActiveRoles
		{
			get { return Coral.Global.UserActiveRoles; }
		}
	}
}
