/*
 * Hosts the training event list as a portal page. OnInit wires an empty load handler before base
 * initialization runs, so loading the page does no work of its own.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;

namespace Dorledex.DesktopModules.Activities
{
	public class EventTrainingList : Portal
	{
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
