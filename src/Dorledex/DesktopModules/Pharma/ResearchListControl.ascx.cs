namespace Dorledex.DesktopModules.Pharma
{
	using System;
	using System.Web.UI.WebControls;

	using ASPNetPortal;
	using Dorledex.DesktopModules.Pharma.Researches;

	using global::Pharma.Entities;
	using global::Pharma.Services;

	/// <summary>
	/// Module listing the research projects: all of them for an administrator, those with a
	/// section of the representative for the others; each leads to its edit page.
	/// </summary>
	public class ResearchListControl : PortalModuleControl
	{
		protected DataGrid dgResearches;
		protected HyperLink LinkNewResearch;

		protected string StateText(object state)
		{
			// The state is converted to an int and used as the key suffix; for example, state 2
			// reads "PHARMA_ResearchState_2".
			return ASPNetPortal._.__["PHARMA_ResearchState_" + Convert.ToInt32(state)];
		}

		protected string EditUrl(object idResearch)
		{
			return ResearchEdit.GetRedirectURL(Convert.ToInt32(idResearch));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			bool admin = PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Administrator);
			LinkNewResearch.Visible = admin;
			// NullInt gives a URL without an id, which opens a new research.
			LinkNewResearch.NavigateUrl = ResearchEdit.GetRedirectURL(Research.NullInt);
			LinkNewResearch.Text = ASPNetPortal._.__["PHARMA_ResearchList_New"];
			dgResearches.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_Research_Name"];
			dgResearches.Columns[1].HeaderText = ASPNetPortal._.__["PHARMA_Research_Owner"];
			dgResearches.Columns[2].HeaderText = ASPNetPortal._.__["PHARMA_Research_Budget"];
			dgResearches.Columns[3].HeaderText = ASPNetPortal._.__["PHARMA_Research_State"];
			// An administrator lists every non-deleted research; anyone else lists only those with
			// a section of his.
			dgResearches.DataSource = admin ? ResearchServices.GetAllNonDeletedResearches() : ResearchServices.GetRepresentantNonDeletedResearches(PortalSecurity.UserId);
			dgResearches.DataBind();
		}
	}
}
