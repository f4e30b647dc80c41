using System;
using System.ComponentModel;
using System.Web;
using System.Threading;
using System.Resources;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;
using Culture=System.Threading.Thread;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Web.Sessions;
using Ixleria.Torlafen.Web.Sessions;


namespace Ixleria.Torlafen.Activities.Web
{	
	/// <summary>
	/// Summary description for EditEventTraining.
	/// </summary>
	public class EditEventTraining : Ixleria.Torlafen.Activities.Web.ActivityBaseWebForm
	{
		/// <summary>
		/// Page hosting the training event editor; behaviour lives in ActivityBaseWebForm.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{					
			// The Load handler is only attached on the first request, so Page_Load is not wired on
			// postbacks.
			if(!Page.IsPostBack)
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
