/*
 * Adds persons to the headquarters whose id arrives in the request. Page_Load loads that
 * headquarters and hides its current persons from the SLCPersonsList listing. OnPreRender enables
 * the choose button only while a person is selected. Both the choose button and a double-click
 * hand persons to the contacts service for this headquarters and then return with GoBack.
 */
using System;
using System.Collections;
using ASPNetPortal;
using ASPNetPortal.Components.SecuritySystem;
using ASPNetPortal.Components.WebControls;
using ASPNetPortal.UserControls;
using Ixleria.Torlafen.Contacts;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Services = Ixleria.Torlafen.Contacts.Services;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page for assigning persons to a headquarters.
	/// </summary>
    public class AssignPersonsToHQ : Dorledex.Portal
	{
        public Persons SLCPersonsList;
		protected global::System.Web.UI.WebControls.LinkButton ButtonChoosePerson;
		protected global::ASPNetPortal.Components.WebControls.GoBackButtonControl GoBackButtonControl;
        protected IHeadQuarters firm;

		private void Page_Load(object sender, System.EventArgs e)
		{
            //jméno firmy ke kterému se bude přidávat
            if (Request[FirmDetail.Id_ContactSettingKey] != null)
                firm = (IHeadQuarters)Services.Contacts.GetContactById(new Guid(Request[FirmDetail.Id_ContactSettingKey].ToString()));
            else throw new Exception("Edited contact ID is missing.");

            ArrayList arr = new ArrayList();
            foreach (IBasicPerson tmp in firm.Persons)
                arr.Add(tmp.Id_Contact);
            // Persons already attached to the firm are excluded so they cannot be assigned twice.
            this.SLCPersonsList.ExcludedIds = (Guid[])arr.ToArray(typeof(Guid));
		}

        protected override void OnPreRender(EventArgs e)
        {
            FillLanguageTexts();
            base.OnPreRender(e);
            // The check runs after base.OnPreRender and after any click or selection events of
            // this request. An empty SelectedId disables the button.
            this.ButtonChoosePerson.Enabled = (SLCPersonsList.AllPersons.SelectedId != "");
        }

        protected void ButtonChoosePerson_Click(object sender, EventArgs e)
        {
            object[] persons = SLCPersonsList.AllPersons.SelectedDataSourceObjectItems;
            ArrayList perArr = new ArrayList();
            perArr.AddRange(persons);
            // The service is called only for a non-empty selection. The page goes back in either
            // case.
            if (persons != null && persons.Length > 0)
                Services.Contacts.AssignPersonsToHQ((Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson[])perArr.ToArray(typeof(IBasicPerson)), firm);
            GoBack();
        }

        private void SLCPersonsList_AllPersons_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
        {
            // Get person
            IBasicPerson person = e.DataSourceObjectItem as IBasicPerson;
            // A double-clicked item that is not an IBasicPerson is ignored, but the page still
            // goes back.
            if (person != null)
            {
                // assign
                Services.Contacts.AssignPersonsToHQ(new IBasicPerson[] { person }, firm);
            }
            // go back
            GoBack();
        }

        private void FillLanguageTexts()
        {
            this.ButtonChoosePerson.DataBind();
        }

		#region Public static method of this class
		/// <summary>		
		/// Redirects from control specified in event to this page
		/// and construct URL from class, control.Module and control.Page
		/// </summary>
		public static void Redirect (PortalModuleControl control, System.Guid Id_Contact)
		{
            // The firm id is sent under FirmDetail's key, the same key Page_Load reads.
            control.Redirect(typeof(AssignPersonsToHQ), 
				new string[] { FirmDetail.Id_ContactSettingKey, Id_Contact.ToString() }
			);
		}
		
		public static void Redirect (PortalModuleControl control, Hashtable contextParams)
		{
            control.Redirect(typeof(AssignPersonsToHQ), contextParams);
		}
		#endregion


		#region OnInit
		/// <summary>
		/// The listing is configured before events are wired. Here PageSize is set on
		/// SLCPersonsList itself rather than on its AllPersons listing.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// Setting of components
			SLCPersonsList.AllPersons.MaximumOfSelectedItems = -1;
			SLCPersonsList.AllPersons.SaveCurrentSettings = false;
			SLCPersonsList.ShowTitle = false;
			SLCPersonsList.SpecialFunctionsVisible = false;
			SLCPersonsList.PageSize = 10;
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			this.InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
			this.ButtonChoosePerson.Click += new EventHandler(this.ButtonChoosePerson_Click);
			this.SLCPersonsList.AllPersons.ItemDoubleClicked += new SuperListingControlItemEventHandler(this.SLCPersonsList_AllPersons_ItemDoubleClicked);
		}		
		#endregion
	}
}
