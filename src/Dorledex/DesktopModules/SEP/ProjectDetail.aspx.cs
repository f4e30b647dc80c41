namespace Dorledex.DesktopModules.SEP
{
	using System;
	using Dorledex.Projects.Entities;
	using Dorledex.Projects.Services;

	/// <summary>
	/// Page of a project (query id_Project): the project's header and its details. The business
	/// opportunity's phase change links here when it makes a project.
	/// </summary>
	public class ProjectDetail : Dorledex.Portal, ICRMSepPage
	{
		private IProject project;
		private ISlot slot;

		public IProject Project
		{
			get
			{
				if (project == null && ASPNetPortal.Functions.IsConvertibleToInt32(Request["id_Project"]))
					project = ProjectsServices.GetProjectById(Convert.ToInt32(Request["id_Project"]));
				return project;
			}
		}

		public IStage Stage
		{
			get { return null; }
		}

		public ISlot Slot
		{
			get { return slot; }
			set { slot = value; }
		}
	}
}
