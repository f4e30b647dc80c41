namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for ILeader.
	/// </summary>
	public interface ILeader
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

		/// <summary>
		/// Get and Set InternalEmail property
		/// </summary>
		string InternalEmail {get; set;}

		#endregion

	}
}
