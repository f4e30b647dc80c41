namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IResource.
	/// </summary>
	public interface IResource
	{
		#region Properties

		/// <summary>
		/// Get and Set Name property
		/// </summary>
		string Name {get;set;}

		/// <summary>
		/// Get and Set Unit property
		/// </summary>
		IUnit Unit {get;set;}

		/// <summary>
		/// Get and Set Price property
		/// </summary>
		decimal Price {get;set;}

		#endregion

	}
}
