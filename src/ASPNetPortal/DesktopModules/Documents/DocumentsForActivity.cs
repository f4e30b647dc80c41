/*
 * Lists documents for one activity. On the first request, if no activity id is set yet (-1), it
 * reads the id from the "IdTask" request value. Check-in, properties, header editing and
 * new-document actions go to firm-specific pages when a headquarters object is present; otherwise
 * they use the base behaviour or the general editors, and they do nothing while ActivityId is
 * still -1. Before rendering, the function panel is disabled if the grid is empty or the module is
 * disabled. GetBusinessOpportunity follows a document's activity to its business opportunity.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;
using ASPNetPortal.UserControls;
using Dorledex.DesktopModules.Documents;
using Microsoft.Web.UI.WebControls;
using Portal = ASPNetPortal.Portal;


using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;


using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;


namespace ASPNetPortal.DesktopModules.Documents
{
	public abstract class DocumentsForActivity : Document
	{
		/// <summary>
		/// Request key whose numeric value becomes ActivityId.
		/// </summary>
		public static string taskIdReq="IdTask";

		private void Page_Load(Object sender, System.EventArgs e) 
		{
			// Only the first request with no activity yet takes the id from the request, so an id
			// set earlier is not overwritten on later loads.
			if(!IsPostBack && ActivityId == -1)
				GetEditedTaskId();

		}

		protected override void OnPreRender(EventArgs e)
		{
			if (myDataGrid.NumberOfItems == 0) FunctionPanel.Enabled = false;

			base.OnPreRender(e);
			// Runs after base.OnPreRender, so a disabled module always ends with a disabled panel,
			// whatever the base call did.
			if (!Enabled) FunctionPanel.Enabled = false;
		}

		private void GetEditedTaskId()
		{
			// A missing or non-numeric value leaves ActivityId at -1, and every action below then
			// does nothing.
			if (Dorledex.Functions.IsConvertibleToInt32(Request[taskIdReq]))
				ActivityId = Convert.ToInt32(Request[taskIdReq]);
		}



		/// <summary>
		/// Returns null when the document has no positive activity id, the activity is not found,
		/// or its BusinessOpportunityId is not positive. For example, activity 12 with
		/// BusinessOpportunityId 0 gives null.
		/// </summary>
		public static IBusinessOpportunity GetBusinessOpportunity(Dorledex.DesktopModules.Documents.BaseDocs doc)
		{
			int activityId = doc.ActivityId;
			if (activityId > 0)
			{
				Ixleria.Torlafen.Activities.Entities.IActivity activity = ActivityServices.GetActivityByPrimaryKey(activityId);
				if (activity != null)
				{
					int boId = activity.BusinessOpportunityId;
					if (boId > 0)
					{
						return BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(boId);
					}
				}
			}
			return null;
		}


		protected override void DoCheckin(int id)
		{
			// When ActivityId is -1 nothing happens, and the base check-in is not called either.
			if (ActivityId != -1)
			{
				// A non-null HQ selects the firm variant of the page; its Id_Contact is passed
				// along by the create actions below.
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				if (hq != null)
					Dorledex.DesktopModules.Documents.DocCheckinFirmControl.Redirect(this, id);
				else
					base.DoCheckin(id);
			}
		}

		protected override void ShowProperties(int id)
		{
			if (ActivityId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				if (hq != null)
					Dorledex.DesktopModules.Documents.FirmDocDetailControl.Redirect(this, id);
				else
					base.ShowProperties(id);
			}
		}

		protected override void EditDocHeader(int id)
		{
			if (ActivityId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				if (hq != null)
					Dorledex.DesktopModules.Documents.EditFirmDocHeaderControl.Redirect(this, id);
				else
					base.EditDocHeader(id);
			}
		}

		protected override void CreateNewDoc()
		{
			if (ActivityId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				// Activity and HQ contact ids are passed as strings to the firm editor.
				if (hq != null)
					Dorledex.DesktopModules.Documents.EditFirmDocsControl.RedirectWithActivityAndFirm(this, ActivityId.ToString(), hq.Id_Contact.ToString());
				else
					EditDocs.RedirectWithActivity(this, ActivityId.ToString());
			}
		}

		protected override void CreateNewDocFromTemplate()
		{
			if (ActivityId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				if (hq != null)
					Dorledex.DesktopModules.Documents.DocumentFromTemplateForFirmControl.RedirectWithActivityAndFirm(this, ActivityId.ToString(), hq.Id_Contact.ToString());
				else
					ASPNetPortal.DesktopModules.Documents.DocumentFromTemplate.RedirectWithActivity(this, ActivityId.ToString());
			}
		}




		public override int TabId
		{
			// Always reports the CRM tab, whatever tab hosts the module.
			get { return AdminDB.CRMTabID; }
		}

        protected override void OnInit(EventArgs e)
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
	}
}
