using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixleria.Torlafen.Activities.Web;
using Dorledex.Core;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	///		Summary description for EditPersonCategory.
	/// </summary>
	public class EditPersonCategory : ActivityBaseWebForm
	{

		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// Wiring the Load handler before base.OnInit keeps the designer pattern; the page
			// itself adds no behaviour beyond its base form.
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
