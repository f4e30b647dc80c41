namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IUnit.
	/// </summary>
	public interface IUnit
	{
		#region Properties

		/// <summary>
		/// Get and Set Name property
		/// </summary>
		string Name {get;set;}

		#endregion

	}
}
