using System;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Ixleria.Torlafen.Activities;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Web.Sessions;

using ASPNetPortal;
using Culture=System.Threading.Thread;

namespace Dorledex.DesktopModules.Activities
{	
	/// <summary>
	/// Summary description for EditEventSmall.
	/// </summary>
	public class EditEventSmall : Ixleria.Torlafen.Activities.Web.EditEvent
	{
		/// <summary>
		/// Page for the compact event editor; all editing behaviour comes from the EditEvent base,
		/// this class only wires up the Load handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{					
			// The Load handler is attached before base.OnInit so it is in place before the base
			// class raises any of its own initialisation.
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
