using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Web {
	///<summary>
	///		Summary description for AllBusinessOpportunitiesForCurrentUser.
	///</summary>
	public abstract class AllBusinessOpportunitiesForCurrentUser : ActivityBaseWebUserControl {
		/// <summary>
		/// Must already exist from the markup before OnInit, because InitializeComponent subscribes
		/// to its event.
		/// </summary>
		protected ListBusinessOpportunity BOList;

		private void Page_Load(object sender, System.EventArgs e) {
		}

		private IBusinessOpportunity[] LoadData() {
			// The logged-in user is read each time BOList asks, so the data is never cached in
			// this control.
			return BusinessOpportunityServices.ListAllBusinessOpportunitiesForUser(Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);
			this.BOList.LoadBusinessOpportunities += new Ixleria.Torlafen.Activities.Web.ListBusinessOpportunity.GetBOEventHandler(LoadData);
			}
		#endregion
	}
}
