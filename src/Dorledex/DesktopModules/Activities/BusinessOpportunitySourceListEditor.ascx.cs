using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using ASPNetPortal.Components;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Dorledex.DesktopModules.Customization;

namespace Dorledex.DesktopModules.Activities
{	
	/// <summary>
	///		Summary description for BusinessOpportunitySourceListEditor.
	/// </summary>
	public abstract class BusinessOpportunitySourceListEditor : System.Web.UI.UserControl
	{
		/// <summary>
		/// The list editor that raises the add, delete and update events handled below.
		/// </summary>
		protected ASPNetPortal.DesktopModules.Customization.ListEditor ListEditor;

		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Every add, delete or update reloads BusinessSources, so cached sources reflect the edit
		/// in the next request.
		/// </summary>
		private void UpdateCache(object sender, System.EventArgs e)
		{
			BusinessSources.ReLoad();
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();

			// The list editor handlers are attached in InitializeComponent before the base Init
			// runs.
			base.OnInit (e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.ListEditor.ItemAdded += new System.EventHandler(this.UpdateCache);
			this.ListEditor.ItemDeleted += new System.EventHandler(this.UpdateCache);
			this.ListEditor.ItemUpdated += new System.EventHandler(this.UpdateCache);
		}
		#endregion
	}
}
