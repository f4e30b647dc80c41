namespace Talteria.CRM.Dorledex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Threading;
	using Talteria.CRM.Core.Licensing;

	/// <summary>
	/// Summary description for AboutPage.
	/// </summary>
	public class AboutPage : System.Web.UI.Page
	{

		private enum AboutType
		{ 
			Undefined = 0,
			NotRegistred = 1,
			Product = 2,
			Registred = 3
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing parameter converts to 0, which is Undefined. Non-numeric text throws.
			// Numbers outside the enum pass through and become the page name, e.g. 7 gives
			// "7.aspx".
			AboutType aboutType = (AboutType)Convert.ToInt32(Request["license"]);

			if(aboutType == AboutType.Undefined)
			{
				// The checks run in order and later ones override earlier ones. If IsCRMS3Start is
				// set, the result is NotRegistred even when the registered flag is also set.
				if(Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3StartRegistered)
					aboutType = AboutType.Registred;
				if(Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3Start)
					aboutType = AboutType.NotRegistred;
				if(!Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3Start && !Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3StartRegistered)
					aboutType = AboutType.Product;
			}

			string path = null;
			// Only LCID 1029 maps to "cs"; every other culture uses "en". Example: Product under
			// en redirects to ~/About/en/Product.aspx.
			switch (Thread.CurrentThread.CurrentCulture.LCID)
			{
												case 1029:
					path = "cs";
					break;
				default:
					path = "en";
				  break;
			}

			Response.Redirect(string.Format("~/About/{0}/{1}.aspx",path,aboutType));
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
