namespace Dorledex.DesktopModules.SEP
{
	using System;
	using System.Web.UI.WebControls;
	using Dorledex.Projects.Entities;

	/// <summary>
	///		The details of the page's project, under the project header; the toolbar leads to its firm.
	/// </summary>
	public class ProjectDetailControl : ASPNetPortal.DesktopModules.CRMWebControl
	{
		protected HyperLink HyperLinkFirm;
		protected Label LabelName;
		protected Label LabelProjectType;
		protected Label LabelCustomer;
		protected Label LabelBusinessman;
		protected Label LabelBudget;
		protected Label LabelBusinessOpportunity;
		protected Label LabelDescription;
		protected Label LabelCreated;

		protected override void OnLoad(EventArgs e)
		{
			// The page must implement ICRMSepPage. A null project leaves the labels empty and
			// hides the firm link.
			IProject project = ((ICRMSepPage)Page).Project;
			HyperLinkFirm.Text = _["PROJ_ProjectDetail_Firm"];
			HyperLinkFirm.Visible = project != null && !project.IsOverAllFirms;
			if (project != null)
			{
				// IdCustomer.Value is read only for projects that are not over all firms.
				if (!project.IsOverAllFirms)
					HyperLinkFirm.NavigateUrl = ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.GetRedirectURL(project.IdCustomer.Value);
				LabelName.Text = project.Name;
				LabelProjectType.Text = project.ProjectType;
				LabelCustomer.Text = project.CustomerName;
				LabelBusinessman.Text = project.BusinessmanUserFriendlyName;
				// The "n" format uses group separators and two decimals in the current culture.
				LabelBudget.Text = project.Budget.ToString("n");
				LabelBusinessOpportunity.Text = project.BusinessOpportunityName;
				LabelDescription.Text = project.Description;
				LabelCreated.Text = project.CreatedDate.ToShortDateString() + " " + project.Creator;
			}
			base.OnLoad(e);
		}
	}
}
