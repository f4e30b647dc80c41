using System;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal.Components.WebControls;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// List of firms and centres (AllFirms); the owner may give its own list through
	/// CustomLoadFirms, otherwise all undeleted firms and centres less ExcludedIds are listed, or,
	/// once searched for, the firms and centres that AdvancedSearchContacts finds. NewFirm starts
	/// the firm wizard.
	/// </summary>
	public abstract class Firms : PortalModuleControl
	{
		public delegate IBasicContact[] GetFirmsEventHandler();
		/// <summary>
		/// When any handler is attached, its array is listed as it is: the search and ExcludedIds
		/// are bypassed. With several handlers, only the last one's array is used.
		/// </summary>
		public event GetFirmsEventHandler CustomLoadFirms;

		public Dorledex.Components.UserControls.SuperListingControl AllFirms;
		public AdvancedSearchContacts AdvancedSearchContacts;
		protected ImageButtonExtended NewFirm;

		/// <summary>The listing's place for its host's functions.</summary>
		public System.Web.UI.Control OtherFunctions
		{
			get { return AllFirms.OtherFunctions; }
		}

		private Guid[] excludedIds = null;

		/// <summary>
		/// These ids are left out of the search results and of the default list, but not out of a
		/// host's own list.
		/// </summary>
		public Guid[] ExcludedIds
		{
			get { return excludedIds; }
			set { excludedIds = value; }
		}

		public bool SpecialFunctionsVisible
		{
			get { return AllFirms.SpecialFunctionsVisible; }
			set { AllFirms.SpecialFunctionsVisible = value; }
		}

		public string DHTMLItemSelectedEventHandler
		{
			get { return AllFirms.DHTMLItemSelectedEventHandler; }
			set { AllFirms.DHTMLItemSelectedEventHandler = value; }
		}

		public string[] SelectedIDs
		{
			get { return AllFirms.SelectedIDs; }
		}

		/// <summary>
		/// Runs on every load and again after each search. The first source that applies wins: the
		/// host's list, then the search results, then all undeleted firms and centres.
		/// </summary>
		public void BindListingControl()
		{
			if (CustomLoadFirms != null)
				AllFirms.DataSource = CustomLoadFirms();
			else if (AdvancedSearchContacts.IsSearched)
			{
				System.Collections.ArrayList found = new System.Collections.ArrayList();
				foreach (System.Data.DataRow row in AdvancedSearchContacts.Find(excludedIds).Rows)
					found.Add(Contact.CreateBasicHQ(row));
				// The ArrayList becomes a typed IBasicHeadQuarters array. ToArray throws if
				// CreateBasicHQ returns anything that is not one.
				AllFirms.DataSource = found.ToArray(typeof(IBasicHeadQuarters));
			}
			else
			{
				BasicHQSearchExample example = new BasicHQSearchExample();
				// Only firms and centres not marked deleted are listed.
				example.IsDeleted = new NullableBool(false);
				AllFirms.DataSource = ContactServices.FindHQsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Common, null, excludedIds);
			}
			AllFirms.DataBind();
		}

		/// <summary>
		/// Answers null for every property the listing cannot find on an item. Derived controls may
		/// override this to supply a value.
		/// </summary>
		protected virtual object Control_PropertyNotFound(object source, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
		{
			return null;
		}

		protected override void OnInit(EventArgs e)
		{
			AllFirms.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(Control_PropertyNotFound);
			// This search box looks for firms and centres, not persons.
			AdvancedSearchContacts.PersonsSearched = false;
			AdvancedSearchContacts.Search += new EventHandler(AdvancedSearchContacts_Search);
			NewFirm.Click += new System.Web.UI.ImageClickEventHandler(NewFirm_Click);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad runs first, so Load handlers of this control can still attach
			// CustomLoadFirms before the list is bound.
			base.OnLoad(e);
			// a list its host fills is not searched
			AdvancedSearchContacts.Visible = CustomLoadFirms == null;
			BindListingControl();
		}

		private void AdvancedSearchContacts_Search(object sender, EventArgs e)
		{
			// The old ticks belong to the previous result, so the selection is cleared before
			// rebinding.
			AllFirms.SelectedIDs = null;
			// On a search postback the list was already bound in OnLoad; this binding replaces it
			// with the new result.
			BindListingControl();
		}

		private void NewFirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the editor as a wizard: ContactType carries the firm type value and Wizzard is
			// "True".
			ASPNetPortal.Portal.Redirect(typeof(EditFirmDetail), "ContactType", Talteria.CRM.Contacts.Business.ContactType.Firm.Value.ToString(), "Wizzard", true.ToString());
		}
	}
}
