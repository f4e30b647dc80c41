namespace ASPNetPortal.DesktopModules.Campaigns
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Dorledex.Components.Tables;

	/// <summary>
	///		Summary description for CampaignStateListTypeEditorControl.
	/// </summary>
	public class CampaignStateListTypeEditorControl : System.Web.UI.UserControl
	{
		/// <summary>
		/// The control does no work of its own on load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load handler is attached before base.OnInit, which is the designer's ordering.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
