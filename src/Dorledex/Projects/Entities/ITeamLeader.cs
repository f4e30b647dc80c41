namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for ITeamLeader.
	/// </summary>
	public interface ITeamLeader
	{
		#region Properties

		/// <summary>
		/// Get Id property
		/// </summary>
		int Id {get;}

		/// <summary>
		/// Get and Set Id_SepUser property
		/// </summary>
		int Id_SepUser {get;set;}

		/// <summary>
		/// Get UserName property
		/// </summary>
		string UserName {get;}

		/// <summary>
		/// Get UserFriendlyName property
		/// </summary>
		string UserFriendlyName {get;}

		#endregion

	}
}
