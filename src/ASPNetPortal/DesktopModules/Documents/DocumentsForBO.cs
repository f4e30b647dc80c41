/*
 * Lists documents for one business opportunity, held in BOId. On the first request, if BOId is
 * still -1, it takes the id from the "IdTask" request value. Check-in, properties, header editing
 * and new-document actions go to firm-specific pages when a headquarters object exists; otherwise
 * they fall back to the base behaviour or the general editors. Each action is skipped while BOId
 * is -1. The function panel is disabled before rendering when the grid has no items or the module
 * is disabled.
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

using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;


namespace ASPNetPortal.DesktopModules.Documents
{
	public abstract class DocumentsForBO : Document
	{
		/// <summary>
		/// Request key read into BOId; it has the same name as the activity module's key.
		/// </summary>
		public static string taskIdReq="IdTask";

		private void Page_Load(Object sender, System.EventArgs e) 
		{
			// Only when BOId is unset on the first request, so a value already set is kept.
			if(!IsPostBack && BOId == -1)
				GetEditedTaskId();
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (myDataGrid.NumberOfItems == 0) FunctionPanel.Enabled = false;

			base.OnPreRender(e);
			// Applied after the base pre-render, so a disabled module never shows an enabled
			// panel.
			if (!Enabled) FunctionPanel.Enabled = false;
		}

		private void GetEditedTaskId()
		{
			// Non-numeric or absent values keep BOId at -1.
			if (Dorledex.Functions.IsConvertibleToInt32(Request[taskIdReq]))
				BOId = Convert.ToInt32(Request[taskIdReq]);
		}









		protected override void DoCheckin(int id)
		{
			// With no business opportunity (-1), the action is dropped without calling the base.
			if (BOId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				if (hq != null)
					Dorledex.DesktopModules.Documents.DocCheckinFirmControl.Redirect(this, id);
				else
					base.DoCheckin(id);
			}
		}

		protected override void ShowProperties(int id)
		{
			if (BOId != -1)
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
			if (BOId != -1)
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
			if (BOId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				// The BO id and the HQ contact id go to the firm editor as strings.
				if (hq != null)
					Dorledex.DesktopModules.Documents.EditFirmDocsControl.RedirectWithBOAndFirm(this, BOId.ToString(), hq.Id_Contact.ToString());
				else
					ASPNetPortal.DesktopModules.Documents.EditDocs.RedirectWithBO(this, BOId.ToString());
			}
		}

		protected override void CreateNewDocFromTemplate()
		{
			if (BOId != -1)
			{
				IBasicHeadQuarters hq = Dorledex.Components.Functions.HQ;
				if (hq != null)
					Dorledex.DesktopModules.Documents.DocumentFromTemplateForFirmControl.RedirectWithBOAndFirm(this, BOId.ToString(), hq.Id_Contact.ToString());
				else
					ASPNetPortal.DesktopModules.Documents.DocumentFromTemplate.RedirectWithBO(this, BOId.ToString());
			}
		}




		public override int TabId
		{
			// Fixed to the CRM tab id.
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
