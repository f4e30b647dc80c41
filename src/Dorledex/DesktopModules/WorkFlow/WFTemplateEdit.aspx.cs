using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections;

using ASPNetPortal;
using CS = ASPNetPortal.Configuration;

using Coral.Workflow.Components;

namespace Dorledex.DesktopModules.WorkFlow
{
	/// <summary>
	/// Summary description for WFTemplateEdit.
	/// </summary>
	public class WFTemplateEdit : ASPNetPortal.Portal
	{
		protected static string thisURL = "~/DesktopModules/WorkFlow/WFTemplateEdit.aspx";
		/// <summary>
		/// This hides Portal.Redirect and always adds ClearState set to "True". Hashtable.Add
		/// throws if the caller already supplied ClearState.
		/// </summary>
		public static new void Redirect (Hashtable contextParams)
		{
			contextParams.Add("ClearState", true.ToString());
			Portal.Redirect(thisURL, contextParams); 
		}
		public System.Uri GoBackUri
		{
			get
			{
				// This always points to the template list under the current full URL.
				return new System.Uri (Coral.Components.Functions.GetCurrentFullURL + "/DesktopModules/WorkFlow/WFTemplateList.aspx");
			}
			// Assigned values are discarded.
			set {;}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		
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
