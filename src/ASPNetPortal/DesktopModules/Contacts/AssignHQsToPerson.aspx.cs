/*
 * Lets a user attach headquarters to a person, either as a plain assignment page or as one step of
 * a person-creation wizard. Page_Load hides headquarters already linked to the person from the
 * AllHQs listing. It also shows the panel and contact label for the active mode. OnPreRender
 * enables the assign button only while the listing has a selection. Every action handler except
 * cancel first passes the listing's selected items through AssignHQs to the contacts service and
 * then redirects. Assign and double-click open the person's edit page, the wizard buttons move to
 * the previous step or the person detail, and cancel purges the person instead.
 */
namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web;
	using System.Collections;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;
	
	using Ixleria.Torlafen.Contacts;
	using Ixleria.Torlafen.Contacts.Support;
	using Ixleria.Torlafen.Contacts.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;

	using ASPNetPortal;
	using ASPNetPortal.Components.WebControls;

	/// <summary>
	///	Implementující uživatelskou stránku
	///
	///		StartPage: AssignHQsToPerson.aspx
	///		NextPage:PersonDetail.aspx?ID_Person
	///
	///		GET parameters: ID_Person - id osoby  ,   nepovínný graf ID_PrimaryHQ = primary HQ osoby
	///						
	///						jsou-li zadaní všechni potencionálně primary hq led = nelze zadat jinou jako primary
	///						nejsou-li žádný = podle grafu se prime 
	///						je-li jeden = automaticky se nastaví
	///						jsou-li jen jiní než v grafu: 
	///									a) některé jsou v grafu: které tam nejsou se ignorují
	///									b) v grafu nejsou: graf je chybný = žádný
	///					
	/// </summary>
	public partial class AssignHQsToPerson : Dorledex.Portal
	{
		#region Components
		protected System.Web.UI.WebControls.Label LabelStep;
		protected Firms AllHQs;
		protected LinkButton AssignButton;
		protected GoBackButtonControl GoBackButtonControl;
		protected LinkButton LinkButtonCreatePersonPreviousStep;
		protected LinkButton LinkButtonCreatePersonFinish;
		protected LinkButton LinkButtonCreatePersonCancel;
		protected System.Web.UI.WebControls.Panel PanelForPersonWizard;
		protected System.Web.UI.WebControls.Panel PanelForAssignOnly;
		protected Ixleria.Torlafen.Contacts.WebControls.ContactLabel ContactLabelAssignOnly;
		protected Ixleria.Torlafen.Contacts.WebControls.ContactLabel IxleriaContactLabelWizzardCreatePerson;
		#endregion

		#region PRIVATE Konstanty, readonly
        private readonly IPerson person;
		private readonly System.Guid PersonId;
		private readonly bool IsWizzardUsed;
		private readonly NullableGuid PrimaryHQIdAssignedFromURL;
		#endregion

		#region PROTECTD, PUBLIC - atributy
		protected bool IsPrimaryHQAssignedFromURL;
		private readonly IBasicHeadQuarters PrimaryHQAssignedFromURL;
		#endregion

		#region Obsluha událostí základní třídy

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing or deleted person triggers GoBack instead of building the listing for it.
			if (person == null || person != null && person.IsDeleted) GoBack();
			// The excluded ids come from GetAssignedHQIDs, which adds the primary HQ to the
			// HeadQuarters array, so neither kind can be offered again.
			AllHQs.ExcludedIds = GetAssignedHQIDs();

			if (IsWizzardUsed)
			{
				PanelForPersonWizard.Visible = true;
				IxleriaContactLabelWizzardCreatePerson.Visible = true;
                IxleriaContactLabelWizzardCreatePerson.ContactToShow = person;
			}
			else
			{
				PanelForAssignOnly.Visible = true;
				ContactLabelAssignOnly.Visible = true;
                ContactLabelAssignOnly.ContactToShow = person;
			}
			// The step caption is shown exactly when the wizard contact label is visible, so it
			// follows the mode chosen above.
			LabelStep.Visible = IxleriaContactLabelWizzardCreatePerson.Visible;
		}

        protected override void OnPreRender(System.EventArgs e)
		{
			// This is recomputed on every render, after postback events have run, so the button
			// reflects a selection changed in the same request.
			if (AllHQs.AllFirms.SelectedIDs.Length > 0)
				AssignButton.Enabled = true;
			else
				AssignButton.Enabled = false;

			// Binding each control separately evaluates its own binding expressions without
			// data-binding the whole page.
			AssignButton.DataBind();
			LabelStep.DataBind();
			LinkButtonCreatePersonPreviousStep.DataBind();
			LinkButtonCreatePersonFinish.DataBind();
			LinkButtonCreatePersonCancel.DataBind();

			ContactLabelAssignOnly.Text = _["CONTACTS_AssignHQsToPerson_ContactLabelAssignOnly"];
        }

        #endregion

        #region Metody implementující funkcionalitu této stránky

        /// <summary>
        /// The result holds the Id_Contact of each entry in HeadQuarters, followed by the primary
        /// HQ id when it is not null. The primary id is appended even if it already appears in the
        /// array. For example, two linked HQs plus a primary HQ give three ids.
        /// </summary>
        private System.Guid[] GetAssignedHQIDs()
        {
            ArrayList ar = new ArrayList(person.HeadQuarters.Length);
            foreach (IBasicHeadQuarters hqs in person.HeadQuarters)
				ar.Add( hqs.Id_Contact );
			if (!person.Id_PrimaryHQ.IsNull) 
				ar.Add(person.Id_PrimaryHQ.ToGuid());
            
			return (System.Guid[])ar.ToArray(typeof(System.Guid));
        }

		/// <summary>
		/// Unlike GetAssignedHQIDs, this yields only the HeadQuarters ids, as strings, and never
		/// adds the primary HQ.
		/// </summary>
		private string[] GetAssignedHQIDsString()
		{
            ArrayList ar = new ArrayList(person.HeadQuarters.Length);
            foreach (IBasicHeadQuarters hqs in person.HeadQuarters)
				ar.Add(hqs.Id_Contact.ToString());
			return (string[])ar.ToArray( typeof(string) );
		}

        /// <summary>
        /// The search is limited to non-deleted headquarters. The id array passed last differs by
        /// mode: in wizard mode it holds only the person's primary HQ, or nothing, and otherwise it
        /// holds every assigned HQ.
        /// </summary>
        private IBasicContact[] FindHQsByExample()
        {
            IBasicHQSearchExample exampleHQ = new BasicHQSearchExample();
			exampleHQ.IsDeleted = NullableBool.False; // nemazani

            IBasicContact[] Exacts = new IBasicContact[]{};

			if (IsWizzardUsed)
			{
				// With no primary HQ yet, an empty array is passed rather than null.
				Exacts = Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(exampleHQ, 0 ,null
					, (person.PrimaryHQ == null) ? new System.Guid[]{} : new System.Guid[]{ person.PrimaryHQ.Id_Contact });
			}
			else	// nesmi nabizet prideleni k firme, co tam jiz je (asigned)
				Exacts = Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(exampleHQ, 0
					, null
					, GetAssignedHQIDs());
	
            return Exacts;
        }
        
		#endregion


		#region Public static method of this class
		/// <summary>
		/// 	Redirects from control specified in event to this page
		/// and construct URL from class, control.Module and control.Page
		/// </summary>
		public static void Redirect (PortalModuleControl control,System.Guid Id_Contact)
		{
			// Only the person id is put in the URL, so no Wizzard or IdPrimaryHQ value reaches the
			// page from here.
			control.Redirect (typeof (AssignHQsToPerson), new string[] { PersonDetail.Id_ContactSettingKey, Id_Contact.ToString() });
		}

		public static void Redirect (PortalModuleControl control,Hashtable contextParams)
		{
			control.Redirect (typeof (AssignHQsToPerson), contextParams, false);
		}

		/// <summary>
		/// 	Redirects to this page
		/// and construct URL from class and parameters
		/// </summary>
	    public static void Redirect(System.Guid Id_Contact, bool isWizzard )
	    {
	        // The array alternates parameter names and values: the person id under PersonDetail's
	        // key, then "Wizzard" with "True" or "False".
	        Portal.Redirect(typeof(AssignHQsToPerson), 
				new String[]{
								PersonDetail.Id_ContactSettingKey, Id_Contact.ToString(),
								"Wizzard", isWizzard.ToString()
								}
	            );
		}

	    public static void Redirect(System.Guid Id_Contact, bool isWizzard, NullableGuid idPrimaryHQ)
	    {
			// A null primary HQ becomes an empty string, so the IdPrimaryHQ name is always present
			// in the URL, possibly with no value.
			string idPrimaryHQString = ( idPrimaryHQ == NullableGuid.Null ) ? string.Empty : idPrimaryHQ.ToString();

	        Portal.Redirect(typeof(AssignHQsToPerson), 
				new String[]{
								PersonDetail.Id_ContactSettingKey, Id_Contact.ToString(),
								"Wizzard", isWizzard.ToString(),
								"IdPrimaryHQ", idPrimaryHQString
								}
	            );
	    }
		#endregion

		private IBasicHeadQuarters[] AssignHQs()
		{
			// The selected data-source objects are copied into a typed array. ToArray throws
			// InvalidCastException if any selected item is not an IBasicHeadQuarters.
			IBasicHeadQuarters[] allHQs = (IBasicHeadQuarters[])new ArrayList(AllHQs.AllFirms.SelectedDataSourceObjectItems).ToArray(typeof(IBasicHeadQuarters));

			Ixleria.Torlafen.Contacts.Services.Contacts.AssignHQsToPerson(allHQs, person);

			// The selection is returned so callers can offer its first element as the primary HQ.
			return allHQs;
		}

		private void AssignButton_OnClick(object sender, System.EventArgs e)
		{
			IBasicHeadQuarters[] ids = AssignHQs();
			if ( ids != null && ids.Length > 0)
			{
				// The first selected item, in the listing's order, is proposed as the primary HQ.
				// The edit page also receives the URL-encoded address to return to.
				System.Guid  IdPrimaryHq =  ids[0].Id_Contact; // pokud se muze nabizet zmena primary hq
				EditPersonDetail.Redirect(PersonId, IdPrimaryHq, Server.UrlEncode(GoBackUri.AbsoluteUri) );
			}
			// zadni organizace => vratit se tam kde prisla
			GoBack();
		}

		private void LinkButtonCreatePersonPreviousStep_Click(object sender, System.EventArgs e)
		{
			// The selection is saved before going back a wizard step. PrimaryHQIdAssignedFromURL
			// is carried along so the previous step keeps it.
			AssignHQs();
			PersonAdvancedInformations.Redirect(PersonId, true, PrimaryHQIdAssignedFromURL);
		}

		private void LinkButtonCreatePersonFinish_Click(object sender, System.EventArgs e)
		{
			AssignHQs();
			ShowPersonDetail.Redirect(PersonId);
		}

		private void AllHQs_ItemSelected(object source, ASPNetPortal.UserControls.SuperListingControlItemSelectionEventArgs e)
		{
		
		}


		protected void AllHQs_ItemDoubleClicked(object source,
			ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)  
		{
			IBasicHeadQuarters[] ids = AssignHQs();
			System.Guid  IdPrimaryHq =  ids[0].Id_Contact ; // pokud se muze nabizet zmena primary hq
			
			EditPersonDetail.Redirect(PersonId, IdPrimaryHq, Server.UrlEncode(GoBackUri.ToString()) );
		}

		private void LinkButtonCreatePersonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancelling the wizard purges the person by PersonId and then leaves for the initial
			// tab, so the selection is not assigned.
			Ixleria.Torlafen.Contacts.Services.Contacts.PurgeSelected(PersonId);
			ASPNetPortal.PortalFunctions.GoToInitialTab();
		}

		/// <summary>
		/// The listing is configured before InitializeComponent wires its events and before
		/// base.OnInit runs. Its settings are not saved, and pages hold 10 rows.
		/// </summary>
		protected override void OnInit(System.EventArgs e)
		{
			// Setting of components
			AllHQs.AllFirms.MaximumOfSelectedItems = -1;
			AllHQs.AllFirms.SaveCurrentSettings = false;
			AllHQs.ShowTitle = false;
			AllHQs.SpecialFunctionsVisible = false;
			AllHQs.AllFirms.PageSize = 10;


			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.Load += new EventHandler(this.Page_Load);

			AllHQs.AllFirms.ItemSelected += new ASPNetPortal.UserControls.SuperListingControlItemSelectionEventHandler(AllHQs_ItemSelected);
			AssignButton.Click += new EventHandler(this.AssignButton_OnClick);
			LinkButtonCreatePersonPreviousStep.Click +=new EventHandler(LinkButtonCreatePersonPreviousStep_Click);
			LinkButtonCreatePersonFinish.Click += new EventHandler(LinkButtonCreatePersonFinish_Click);
			LinkButtonCreatePersonCancel.Click += new EventHandler(LinkButtonCreatePersonCancel_Click);

			AllHQs.AllFirms.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(this.AllHQs_ItemDoubleClicked);
		}
	}
}
