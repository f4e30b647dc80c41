/*
 * Chooses between the region visits list and the combined visits-and-sales view from the IdBrick
 * query value. CreateChildControls loads the combined view when IdBrick is present and non-empty,
 * otherwise the list. OnInit wires a Load handler that does nothing.
 */
using System;
using System.Data.SqlClient;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	public class RegionVisits : System.Web.UI.UserControl
	{
		// ==========================================================================================

		protected override void CreateChildControls()
		{
			string id_Brick = Request.QueryString["IdBrick"];
			// Any non-empty value selects the second view; IdBrick is not parsed here.
			if (id_Brick == null || id_Brick == string.Empty)
				this.Controls.Add(LoadControl("~/DesktopModules/Campaigns/Reports/Pharma/20RegionVisitsList.ascx"));
			else
				this.Controls.Add(LoadControl("~/DesktopModules/Campaigns/Reports/Pharma/21RegionVisitsAndSales.ascx"));
		}

		// ==========================================================================================

		private void Page_Load(object sender, EventArgs e)
		{
		}

		// ==========================================================================================

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		// ==========================================================================================

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
