namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IResourceSpentType.
	/// </summary>
	public interface IResourceSpentType
	{
		#region Properties

		/// <summary>
		/// Get and Set Name property
		/// </summary>
		string Name {get;set;}

		/// <summary>
		/// Get Id property
		/// </summary>
		int Id {get;}

		#endregion

	}
}
