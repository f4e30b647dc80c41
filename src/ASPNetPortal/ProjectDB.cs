using Ojb.Net.Framework.Query;

namespace ASPNetPortal
{
	/// <summary>
	/// Summary description for ProjectDB.
	/// </summary>
	public class ProjectDB
	{

	#region nothing at all
		/// <summary>
		/// The class holds no state or members beyond this constructor.
		/// </summary>
		public ProjectDB()
		{
			
		}
	#endregion
       
	}

}
