using System;
using System.Data;
using Dorledex.Projects.DataLayer;
using Dorledex.Projects.Entities;

namespace Dorledex.Projects.Services
{
	public class ProjectsServices
	{
		/// <summary>
		/// The project, or null when there is none of the id.
		/// </summary>
		public static IProject GetProjectById(int idProject)
		{
			DataRow row = ProjectsDataLayer.GetProjectById(idProject);
			return row == null ? null : new Project(row);
		}

		/// <summary>
		/// The active projects of the firm, by name.
		/// </summary>
		public static IProject[] GetAllOpenProjectsForFirm(Guid idFirm)
		{
			DataTable dt = ProjectsDataLayer.GetAllOpenProjectsForFirm(idFirm);
			IProject[] projects = new IProject[dt.Rows.Count];
			for (int i = 0; i < projects.Length; i++)
				projects[i] = new Project(dt.Rows[i]);
			return projects;
		}

		/// <summary>
		/// The projects of the businessman (a portal user), or of all when idBusinessman is -1, for lists.
		/// </summary>
		public static DataTable GetProjects(int idBusinessman)
		{
			return ProjectsDataLayer.GetProjects(idBusinessman);
		}
	}
}
