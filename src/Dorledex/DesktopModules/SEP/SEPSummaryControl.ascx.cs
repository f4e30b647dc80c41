namespace Dorledex.DesktopModules.SEP
{
	using System;
	using Dorledex.Projects.Services;

	/// <summary>
	///		The projects summary of the SEP menu entries: the projects of the signed-in businessman,
	///		or all projects where the module's setting AllProjects is "true" (the administrators' summary).
	///		A portal module (Functions.DetermineSubsystemId of its name gives "portal").
	/// </summary>
	public class SEPSummaryControl : ASPNetPortal.PortalModuleControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Projects;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			bool allProjects = Convert.ToString(Settings["AllProjects"]) == "true";
			Projects.DataSource = ProjectsServices.GetProjects(allProjects ? -1 : ASPNetPortal.PortalSecurity.UserId);
			Projects.DataBind();
		}
	}
}
