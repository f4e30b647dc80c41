using Dorledex.SepNg2;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IProjectType.
	/// </summary>
	public interface IProjectType
	{
		#region Properties

		/// <summary>
		/// Get Id property
		/// </summary>
		int Id {get;}

		/// <summary>
		/// Get and Set Name property
		/// </summary>
		string Name {get;set;}

		/// <summary>
		/// Get and Set Description property
		/// </summary>
		string Description {get;set;}

		#endregion

	}
}
