namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IStageState.
	/// </summary>
	public interface IStageState
	{
		#region Properties

		/// <summary>
		/// Get IdStageState property
		/// </summary>
		int IdStageState {get;}

		/// <summary>
		/// Get and Set StageStateName property
		/// </summary>
		string StageStateName {get;set;}

		/// <summary>
		/// Get and Set Description property
		/// </summary>
		string Description {get;set;}

		#endregion

	}
}
