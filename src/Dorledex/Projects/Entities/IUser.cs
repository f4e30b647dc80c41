namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IUser.
	/// </summary>
	public interface IUser : IResource
	{
		#region Properties

		/// <summary>
		/// Get IdUser property
		/// </summary>
		int IdUser {get;}

		/// <summary>
		/// Get and Set NumberOfAllowedEditableDaysInThePast property
		/// </summary>
		int NumberOfAllowedEditableDaysInThePast {get;set;}

		/// <summary>
		/// Get and Set InternalEmail property
		/// </summary>
		string InternalEmail {get; set;}

		#endregion

	}
}
