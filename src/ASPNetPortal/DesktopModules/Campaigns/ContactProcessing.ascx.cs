namespace ASPNetPortal.DesktopModules.Campaigns
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Dorledex.Components.Tables;

	/// <summary>
	///		Summary description for ContactProcessing.
	/// </summary>
	public class ContactProcessing : Dorledex.PortalNoCRM
	{
		/// <summary>
		/// The page does no work of its own on load.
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
			// The Load handler is wired before base.OnInit, so it is in place before the framework
			// raises Load.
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
