/*
 * A portal page type that does nothing on Load; its static Redirect sends the given module control
 * to this page with an empty argument list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using ASPNetPortal.Components;

using Pharma.Entities;
using Pharma.Services;

namespace Dorledex.DesktopModules.Pharma
{
	public class TargetingQuarter :ASPNetPortal.Portal
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
            
		}


        /// <summary>
        /// Callers pass their own module control, and it performs the redirect to this page type.
        /// </summary>
        public static void Redirect(ASPNetPortal.PortalModuleControl sender)
        {
            sender.Redirect(typeof(TargetingQuarter), new string[] { });
        }

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
