/*
 * Page where a licence key is entered and tried out. On postback the custom validator applies the
 * typed key, clears the licence and portal caches, and reads the portal's License. An exception
 * marks the key invalid, shows it in the error area and restores the previous key. When the page
 * is valid, the click handler applies the key again and redirects to About.aspx, while the cancel
 * button redirects without touching the key.
 */
namespace Dorledex
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Dorledex.ErrorPages;
	using ASPNetPortal;
	using Talteria.CRM.Core.Licensing;

	/// <summary>
	///		Summary description for AddLicense.
	/// </summary>
	public class AddLicense : ASPNetPortal.Portal
	{
		protected System.Web.UI.WebControls.Button ButtonAddLicense;
		protected System.Web.UI.WebControls.Button ButtonStorno;
		protected System.Web.UI.WebControls.TextBox TextBoxLicense;
		protected System.Web.UI.WebControls.CustomValidator CustomValidatorLicense;
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivError;
		protected StackTraceControl StactTrace;
		protected System.Web.UI.WebControls.Image imgLogo;

		private Talteria.CRM.Core.Licensing.License m_License = null;

		#region FUNCTIONS
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The buttons are bound on every request, so binding expressions in their markup are
			// evaluated on postbacks too.
			ButtonAddLicense.DataBind();
			ButtonStorno.DataBind();
			// Only the first request hides the error area; on postback the validator decides its
			// visibility.
			if(!this.IsPostBack)
			{
				this.DivError.Visible = false;
				this.StactTrace.Visible = false;
			}
		}	
	
		protected override void OnPreRender(EventArgs e) 
		{
			// Customization Start
			if (Talteria.CRM.Core.Licensing.License.CurrentLicence != null) // no licence yet: this page is where the key is entered
				this.imgLogo.ImageUrl = Functions.GetCurrentImagesFolder + "/" + Talteria.CRM.Core.Licensing.License.CurrentLicence.LogoPathBig;
			// Customization End

			base.OnPreRender(e);
		}
	#endregion

		#region PROPERTY
		protected Talteria.CRM.Core.Licensing.License License
		{ 
			get 
			{ 
				// The licence is read lazily once per page instance, and a null current licence is
				// retried on the next access.
				if(m_License == null)
					m_License = Talteria.CRM.Core.Licensing.License.CurrentLicence; 
				return this.m_License;
			}
		}
		#endregion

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
			this.ButtonAddLicense.Click += new System.EventHandler(this.ButtonAddLicense_Click);
			this.ButtonStorno.Click += new System.EventHandler(this.ButtonStorno_Click);
			this.CustomValidatorLicense.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidatorLicense_ServerValidate);
		}
		#endregion

		private void ButtonStorno_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("About.aspx");
		}

		private void ButtonAddLicense_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				// Setting the key alone is not enough: both caches are cleared so that the
				// following read of License works from the new key.
				Talteria.CRM.Core.Licensing.LicenseKeyServices.LicenseKey = this.TextBoxLicense.Text;
				Talteria.CRM.Core.Licensing.LicenseKeyServices.ClearCache();
				Portal.ClearPortalBase();
				Talteria.CRM.Core.Licensing.License l = Portal.portalBaseStatic.License;
				Response.Redirect("About.aspx");
			}
		}

		private void CustomValidatorLicense_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			this.DivError.Visible = false;
			this.StactTrace.Visible = false;
			// The old key is saved so a failing key can be rolled back and the previous licence
			// stays in place.
			string oldLicense = Talteria.CRM.Core.Licensing.LicenseKeyServices.LicenseKey;
			args.IsValid = true;
			Talteria.CRM.Core.Licensing.LicenseKeyServices.LicenseKey = TextBoxLicense.Text;
			Talteria.CRM.Core.Licensing.LicenseKeyServices.ClearCache();
			Portal.ClearPortalBase();
			try
			{
				// This read is the actual check, and any exception it throws is taken as an
				// invalid licence.
				Talteria.CRM.Core.Licensing.License l = Portal.portalBaseStatic.License;
			}
			catch(Exception ex)
			{
				args.IsValid = false;
				this.CustomValidatorLicense.ErrorMessage = String.Format("<br />&nbsp;&nbsp;&nbsp;Zadaná licence není validní.");
				this.DivError.Visible = true;
				this.StactTrace.Visible = true;
				this.StactTrace.Exception = ex;
				// Restoring needs the same cache clearing as applying, so that the next read works
				// from the restored key again.
				Talteria.CRM.Core.Licensing.LicenseKeyServices.LicenseKey = oldLicense;
				Talteria.CRM.Core.Licensing.LicenseKeyServices.ClearCache();
				Portal.ClearPortalBase();
			}
		}
	}
}
