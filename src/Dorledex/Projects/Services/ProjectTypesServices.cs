using Dorledex.Projects.DataLayer;

namespace Dorledex.Projects.Services
{
	public class ProjectTypesServices
	{
		/// <summary>
		/// The type that new projects get: the first project type.
		/// </summary>
		public static int GetDefaultProjectTypeId()
		{
			return ProjectsDataLayer.GetDefaultProjectTypeId();
		}
	}
}
