namespace Dorledex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Talteria.CRM.Core.Licensing;

	/// <summary>
	///		Summary description for AboutHeader.
	/// </summary>
	public class AboutHeader : System.Web.UI.UserControl
	{
		private Talteria.CRM.Core.Licensing.License _License = null;

		#region FUNCTIONS
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region PROPERTY
		/// <summary>
		/// The licence is cached after the first non-null read. A throw returns null and leaves the
		/// cache empty, so the next access tries again.
		/// </summary>
		protected Talteria.CRM.Core.Licensing.License License
		{
			get
			{ 
				if(_License != null) 
					return _License;
				try 
				{ 
					_License = Talteria.CRM.Core.Licensing.License.CurrentLicence; 
				} 
				catch 
				{ 
					return null; 
				}
				return _License;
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
		}
		#endregion

	}
}
