namespace TALTERIA.CRM.Dorledex.Components.JSCalendar
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Coral.Components;
	using TALTERIA.CRM.PersonalSettings.Components;
	using TALTERIA.CRM.PersonalSettings;
	using System.Globalization;
	using Dorledex.BusinessLayerProxy;
	using Lantabex.Web;
	using Lantabex;
	using Dorledex;
	using TALTERIA.CRM.PersonalSettings.Settings;
	using ASPNetPortal;
    using Dorledex.Components.RadControls;
    using Dorledex.Components.JSCalendar;

	/// <summary>
	/// Calendar - calendar component page
	/// </summary>
	public class Calendar : System.Web.UI.Page
	{
		#region Module Methods (Page_Load)

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Sent as text/x-component, the MIME type used for HTML component (behaviour) files,
			// so the output is not treated as an HTML page.
			Response.ContentType = "text/x-component";
		}
		#endregion

		#region Web Form Designer generated code

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before Load fires.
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
