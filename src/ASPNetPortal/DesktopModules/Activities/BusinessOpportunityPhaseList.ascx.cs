using System;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Activities.Services;

namespace ASPNetPortal.DesktopModules.Activities
{
	/// <summary>
	/// The phases of the business opportunities, each leading to the phase editor (EditBOPhaseForm,
	/// iid = the phase), and a link to it for a new phase.
	/// </summary>
	public class BusinessOpportunityPhaseList : PortalModuleControl
	{
		protected DataGrid GridPhases;
		protected HyperLink LinkNewPhase;

		private void Page_Load(object sender, EventArgs e)
		{
			string editor = Portal.GetPageUrl(typeof(EditBOPhaseForm));
			LinkNewPhase.NavigateUrl = editor;
			((HyperLinkColumn)GridPhases.Columns[0]).DataNavigateUrlFormatString = editor + "?iid={0}";
			GridPhases.DataSource = BusinessOpportunityPhaseServices.ListAllBusinessOpportunityPhases();
			GridPhases.DataBind();
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			base.OnInit(e);
		}
	}
}
