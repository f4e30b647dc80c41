namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for ISlotState.
	/// </summary>
	public interface ISlotState
	{
		#region Properties

		/// <summary>
		/// Get IdSlotState property
		/// </summary>
		int IdSlotState {get;}

		/// <summary>
		/// Get and set Name property
		/// </summary>
		string Name {get;set;}

		#endregion

	}
}
