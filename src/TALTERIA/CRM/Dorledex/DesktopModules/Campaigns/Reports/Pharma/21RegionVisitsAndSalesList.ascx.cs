namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma
{
	using System;
	using System.Web.UI;

	/// <summary>
	/// Shows the detail control only when the query string carries a non-empty IdBrick; otherwise
	/// the control renders nothing.
	/// </summary>
	public class RegionVisitsAndSalesList : System.Web.UI.UserControl
	{
		protected override void CreateChildControls() 
		{
			// определение флагов и получение необходимых парметров
			string id_Brick = Request.QueryString["IdBrick"];
			if (id_Brick == null || id_Brick == String.Empty)
			{
			} else
			{
				Control control = LoadControl("~/DesktopModules/Campaigns/Reports/Pharma/21RegionVisitsAndSalesDetail.ascx");
                this.Controls.Add(control);
			}

		}

		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
