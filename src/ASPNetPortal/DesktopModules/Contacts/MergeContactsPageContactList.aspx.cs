/*
 * Shows the firm search list with two extra toolbar buttons, each with localized text and tooltip.
 * Assign calls the client-side Assign() script and Cancel closes the browser window. The buttons
 * are added after base.CreateChildControls has built the controls, and OnPreRender empties the
 * list's other-functions area so those actions do not appear.
 */
namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.HtmlControls;
	using Talteria.CRM.Core.Localization;

	public  class MergeContactsPageContactList : ASPNetPortal.Portal
	{
		protected Firms AllFirmsList;

		#region CreateChildControls
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			HtmlButton assignContact= new HtmlButton();
			assignContact.ID = "ButtonAssignContact";
			assignContact.Attributes["class"] = "basic";
			assignContact.Attributes["onclick"] = "Assign();";
			assignContact.InnerHtml = Translator.ReturnLocString("MergeContactsPageContactList_Assign");
			assignContact.Attributes["title"] = Translator.ReturnLocString("MergeContactsPageContactList_AssignToolTip");

			HtmlButton Cancel = new HtmlButton();
			Cancel.ID = "StornoButton";
			Cancel.Attributes["class"] = "storno";
			Cancel.Attributes["onclick"] = "window.close();";
			Cancel.InnerHtml = Translator.ReturnLocString("MergeContactsPageContactList_Cancel");
			Cancel.Attributes["title"] = Translator.ReturnLocString("MergeContactsPageContactList_CancelToolTip");

			// AllFirmsList and its search toolbar have to exist by now, which is why
			// base.CreateChildControls runs first.
			this.AllFirmsList.AdvancedSearchContacts.ContentToolBar.Controls.Add(assignContact);
			this.AllFirmsList.AdvancedSearchContacts.ContentToolBar.Controls.Add(Cancel);			
		}
		#endregion CreateChildControls		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			AllFirmsList.OtherFunctions.Controls.Clear();
		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit( e );
		}

		private void InitializeComponent()
		{
			Load += new EventHandler(Page_Load);
		}
	}
}
