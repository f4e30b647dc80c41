/*
 * Lets a user pick two contacts side by side and merge them. A GUID in the Id_Contact query value
 * fixes the left contact, while the right one, and the left when no valid id is given, is chosen
 * in the panel itself. The merge button posts back, calls the record-assignment service and opens
 * the left contact's detail page. OnPreRender localizes all text and enables merging only once
 * both panels hold a contact.
 */
namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Services;
	using ASPNetPortal.Components.Contacts.DataLayer;
	using Talteria.CRM.Core.Localization;

	public  class MergeContactsPage : Dorledex.Portal
	{
		protected MergeContactsContact contactLeft;
		protected MergeContactsContact contactRight;
		protected Button MergeContactsButton;
		protected Button ButtonStorno;
		protected HtmlTableRow TrAssignedContactInfo;
		protected Literal litTitle;
		protected Label lblNote;

		protected string Title
		{
			get
			{
				return Translator.ReturnLocString("MergeContactsPage_PageTitle");
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A valid GUID loads that contact into the left panel and turns off its dynamic
			// behavior; a missing or malformed value leaves it selectable like the right panel.
			string id = Request.QueryString["Id_Contact"];

			if( Functions.IsConvertibleToGuid(id) )
			{
                IBasicContactWithName primary = (IBasicContactWithName)Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(new Guid(id));
				contactLeft.Contact = primary;
				contactLeft.DynamicBehavior = false;
			}
			else
				contactLeft.DynamicBehavior = true;

			contactRight.DynamicBehavior = true;
		}

		/// <summary>
		/// Builds the link that Page_Load reads back, carrying the id under the Id_Contact key.
		/// </summary>
		public static void Redirect( Guid contactId )
		{
			Redirect( typeof(MergeContactsPage), "Id_Contact", contactId.ToString() );
		}

		/// <summary>
		/// Joins the integer-valued ids into a query fragment: mID 5 and tabID 7 give
		/// "mid=5&amp;tabID=7", only tabID 7 gives "tabID=7", and neither gives null.
		/// </summary>
		public string GetContextString()
		{
			string mID = Request["mID"];
			string tabID = Request["tabID"];

			string queryString = null;
			if (Dorledex.Functions.IsConvertibleToInt32(mID))
				queryString = "mid=" + mID;
			if (Dorledex.Functions.IsConvertibleToInt32(tabID))
				if (queryString == null)
					queryString = "tabID=" + tabID;
				else
					queryString+= "&tabID=" + tabID;

			return queryString;
		}
		#region Localization 

		protected override void OnPreRender(EventArgs e)
		{
			contactLeft.Caption = Translator.ReturnLocString("MergeContactsPage_Left");
			contactRight.Caption = Translator.ReturnLocString("MergeContactsPage_Right");
			litTitle.Text = Translator.ReturnLocString("MergeContactsPage_Title");
			MergeContactsButton.Text = Translator.ReturnLocString("MergeContactsPage_Merge");
			MergeContactsButton.ToolTip = Translator.ReturnLocString("MergeContactsPage_MergeToolTip"); ;
			ButtonStorno.Text =  Translator.ReturnLocString("MergeContactsPage_Cancel");
			ButtonStorno.ToolTip = Translator.ReturnLocString("MergeContactsPage_CancelToolTip");
			lblNote.Text = Translator.ReturnLocString("MergeContactsPage_Note");
			// PreRender runs after the click handlers, so a contact chosen during this postback
			// counts; the merge click relies on both being set.
			MergeContactsButton.Enabled = (contactLeft.Contact != null && contactRight.Contact != null);
		}

		#endregion

		private void ButtonStorno_Click(object source, EventArgs e)
		{
			GoBack();
		}

		private void MergeContactsButton_Click(object sender, System.EventArgs e)
		{
			// Argument order matters: the right contact's id goes first and the left's second, and
			// the left contact's page opens afterwards.
			MergeServicesDB.AssignRecordsToFirm( contactRight.Contact.Id_Contact, contactLeft.Contact.Id_Contact );
			ShowFirmDetail.Redirect( contactLeft.Contact.Id_Contact );

		}

		protected override void OnInit(EventArgs e)
		{
			// Handlers are attached before base.OnInit so they are in place when Load and the
			// click events are raised.
			InitializeComponent();
			base.OnInit( e );
		}

		private void InitializeComponent()
		{
			Load += new EventHandler(Page_Load);
			ButtonStorno.Click += new EventHandler(ButtonStorno_Click);
			MergeContactsButton.Click += new EventHandler(MergeContactsButton_Click);
		}
	}
}
