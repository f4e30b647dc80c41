/*
 * Renders the read-only detail of one business opportunity, chosen by the "id" query value,
 * together with its activities, documents, vehicle offers, contact persons and an optional custom
 * tab. InitializeComponent, called from OnInit, parses the id, loads the bo field and sets the
 * permissions entity, so bo is filled before Page_Load reads it. OnInit then asks the user-fields
 * loader for that id's fields. Page_Load hides tabs, hands the id to the sub-controls, fills
 * labels on the first request and loads contact persons. OnPreRender sets button states, read-only
 * text boxes, the cancellation panel and the selected tab, and the click handlers redirect to
 * edit, delete, assign persons or print.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

using DomainEntities = Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;

using Ixleria.Torlafen.Contacts.PublicEntities;

using ASPNetPortal;
using ASPNetPortal.DesktopModules.Contacts;
using Microsoft.Web.UI.WebControls;

using Coral.Components;
using TALTERIA.CRM.Dorledex.Components.UserControls;

using System.Web.UI;

namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	///	Summary description for BusinessOpportunityDetail.
	/// </summary>
	public abstract class BusinessOpportunityDetail : ActivityBaseWebUserControl
	{
		#region web controls
		protected Dorledex.DesktopModules.Automotive.VehicleOffersListControl VehicleOffersListControl;
		protected ASPNetPortal.DesktopModules.Documents.DocumentsForBO DocsForBO;
		protected Dorledex.DesktopModules.Customization.UserFieldsLoaderControl UserFieldsLoader;
		/// <summary>
		/// Its entity type and id are set in InitializeComponent, and only when the opportunity was
		/// found.
		/// </summary>
		protected Permissions Permissions;
		protected Label lblName;

		protected TextBox txtDescription;
		protected TextBox txtCancelation;

		protected Label lblMainCancelationReason;
		protected Label lblGoal;
		protected Label lblPhase;
		protected Label lblExpectedReceipts;
		protected Label lblExpectedContractDate;
		protected Label lblExpectedLaunchDate;
		protected Label lblSuccessProbability;
		protected Label lblQuality;
		protected Label lblCreatedDate;
		protected Label lblCreator;
		protected Label lblAccountManager;
		protected Label lblSource;
		protected Label lblProduct;
		protected Label lblArea;
		protected Label lblCustomerName;
		protected Label lblBackPay;
		protected Label lblAdvancePay;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnStorno;
		protected Label lblLastModificationDate;
		protected Label lblModifiedByName;
		protected BusinessOpportunityActivities BOActivities;
		protected TabStrip TabStrip1;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended btnPrint;
		protected ASPNetPortal.Components.WebControls.Panel PanelFunctionButtons;
		protected System.Web.UI.WebControls.Button ButtonAddPersonsToBO;
		protected System.Web.UI.WebControls.Button ButtonRemovePersonsFromBO;
		protected MultiPage MultiPage1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolderCustomCont;
		protected Tab TabCustom;
		protected Panel PanelCancelation;
		protected Persons SLCPersons;
		protected HtmlTableRow TrBoModified;
		#endregion
		#region variables
		/// <summary>
		/// Filled from the services when the customer and the contact person differ. It is also the
		/// value handed back to SLCPersons through its custom-load callback.
		/// </summary>
		IBasicPerson[] persons;
		/// <summary>
		/// Comma-joined names of the contact persons, built in Page_Load; for example, persons A
		/// and B give "A,B".
		/// </summary>
		protected string ContactPersons;

		private bool editable = true;
		/// <summary>
		/// Loaded once per request in InitializeComponent. It is null when the lookup for the
		/// parsed id (-1 if the id was not a number) returns nothing.
		/// </summary>
		private DomainEntities.IBusinessOpportunity bo = null;
		private int businessOpportunityId;

		/// <summary>
		/// Read from the BOCustomControlPath and BOCustomControlTabName app settings in Page_Load.
		/// When either is empty the custom tab is removed; otherwise the control at this path is
		/// loaded into that tab.
		/// </summary>
		protected string customControlPath;
		protected string customContolTabName;
		#endregion
		#region web form events
		public bool Editable
		{
			get{return editable;}
			set{editable = value;}
		}
		/// <summary>
		/// Any exception thrown by the tab strip while setting the index is swallowed, so a
		/// rejected index does not stop the page.
		/// </summary>
		public int SelectedBookmark
		{
			get{return TabStrip1.SelectedIndex;}
			set 
			{
				try
				{
					TabStrip1.SelectedIndex = value;
				}
				catch
				{
				}
			}
		}

		public int BusinessOpportunityId
		{
			get{return businessOpportunityId;}
			set{businessOpportunityId = value;}
		}
		
		/// <summary>
		/// True when the customer id and the contact person id have equal string forms; in that
		/// case no contact persons are loaded. Page_Load sets it before anything reads it.
		/// </summary>
		private bool sameCustomerAndContactPerson;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only these five buttons are data-bound here; the two pay labels are bound later in
			// OnPreRender, after Page_Load has set their text.
			btnEdit.DataBind();
			btnStorno.DataBind();
			btnDelete.DataBind();
			ButtonAddPersonsToBO.DataBind();
			ButtonRemovePersonsFromBO.DataBind();	

			customControlPath = ConfigurationSettings.AppSettings[ "BOCustomControlPath" ];
			customContolTabName = ConfigurationSettings.AppSettings[ "BOCustomControlTabName" ];
			// This must come after the two settings are read, because it uses them to decide
			// whether to load the custom control or remove its tab.
			this.HideUnAllowedTabs();
			
			BOActivities.BusinessOpportunityDetailContainer = this;			
			#region Disable buttons
			// Edit stays off until the opportunity's own update check below turns it on.
			this.btnEdit.Enabled = false;
			#endregion



			// When the setting is exactly "1", the two pay labels receive each other's resource
			// texts. Any other value, or no setting at all, gives each label its own text.
			string vis = ConfigurationSettings.AppSettings["AdvancePaymentVisibility"];

			if (vis != null && vis.Length > 0 && vis.ToString() == "1")
			{
				this.lblBackPay.Text = _["ACTIVITIES_BusinessOpportunityDetail_Advance"];
				this.lblAdvancePay.Text = _["ACTIVITIES_BusinessOpportunityDetail_BackPay"];
			}
			else
			{
				this.lblBackPay.Text = _["ACTIVITIES_BusinessOpportunityDetail_BackPay"];
				this.lblAdvancePay.Text = _["ACTIVITIES_BusinessOpportunityDetail_Advance"];
			}

			#region select tab by request
			// On the first request only, BOTabID selects the tab. A missing value converts to 0
			// and selects the first tab; a non-numeric value throws and is ignored.
			if(!IsPostBack)
			{
				try
				{
					SelectedBookmark = Convert.ToInt32(Request.QueryString["BOTabID"]);
				}
				catch
				{

				}
			}
			#endregion

			#region BusinessOpportunityActivities
			// prepare dependent sub-controls											
			BOActivities.IdBusinessOpportunity = BusinessOpportunityId;					
			#endregion
			#region "Documents for BO" container
			// The sub-controls receive the id as parsed in InitializeComponent, which is -1 when
			// the query value was not a number.
			DocsForBO.BOId = BusinessOpportunityId;
			#endregion
			#region "Vehicle offers" container
			VehicleOffersListControl.IdBusinessOpportunity = BusinessOpportunityId;
			#endregion			
			#region task (if BO does not exist go back)
			if (bo == null) GoBack();
			#endregion
			#region Enable edit by logged account manager
			// Edit is enabled only when the opportunity reports that it can be updated.
			// OnPreRender turns it off again when Editable is false.
			btnEdit.Enabled = bo.CanUpDate();
			#endregion
			#region set helpfull variables
			// The two ids are compared through their string forms because they have different
			// types: CustomerId is a Guid and ContactPersonId is a NullableGuid.
			sameCustomerAndContactPerson = bo.CustomerId.ToString().Equals(bo.ContactPersonId.ToString());
			#endregion

			// The labels and text boxes keep their values in view state across postbacks, so they
			// are filled only on the first request.
			if(!IsPostBack)					// fill controls with data
			{
				#region Label
				// EncodeValue turns a null name into an empty string before it is HTML-encoded.
				lblName.Text = HttpUtility.HtmlEncode(EncodeValue(bo.Name));

				lblAccountManager.Text = HttpUtility.HtmlEncode(bo.AccountManagerName);
				// Dates use the fixed pattern d.M.yyyy: day first, dot-separated, with no leading
				// zeros on day or month.
				lblCreatedDate.Text = bo.CreatedDate.ToString("d.M.yyyy");
				lblCreator.Text = HttpUtility.HtmlEncode(bo.CreatorName);
				#endregion

				#region TextBox
				
				// Text boxes encode their own rendered content, so only the null-to-empty mapping
				// is applied here, not HtmlEncode.
				txtDescription.Text = EncodeValue(bo.Description);
				txtCancelation.Text = EncodeValue(bo.CancelationReasonText);
				
				#endregion


				#region Label
				lblMainCancelationReason.Text = HttpUtility.HtmlEncode(bo.CancelationMainReasonText);				
				lblExpectedContractDate.Text = bo.ExpectedContractDate.ToString("d.M.yyyy");
				lblExpectedReceipts.Text = bo.ExpectedReceipts.ToString();
				lblPhase.Text = HttpUtility.HtmlEncode(bo.Phase.Name);
				lblQuality.Text = HttpUtility.HtmlEncode(bo.QualityName);
				// A missing source leaves the label empty, while a missing goal or product shows
				// the NotSpecified resource text instead.
				if(bo.Source!= null)
                    lblSource.Text = HttpUtility.HtmlEncode(bo.Source.Name);
                else
                    lblSource.Text = "";
				lblSuccessProbability.Text = bo.SuccessProbability.ToString();
				lblCustomerName.Text = HttpUtility.HtmlEncode(bo.CustomerName);
				#endregion

				// The modified-date row is shown only when a modification date exists, but the
				// modifier's name is written either way.
				if(!bo.LastModificationDate.IsNull)
				{
					lblLastModificationDate.Text = bo.LastModificationDate.GetDateTime.ToString("d.M.yyyy");
					TrBoModified.Visible = true;
				}
				lblModifiedByName.Text = HttpUtility.HtmlEncode(bo.ModifiedByName);

				// A null launch date leaves the label's existing text untouched.
				if(!bo.ExpectedLaunchDate.IsNull)
					lblExpectedLaunchDate.Text = bo.ExpectedLaunchDate.GetDateTime.ToString("d.M.yyyy");
			
				// lblGoal can be null here, so it is checked before use.
				if(lblGoal != null)
				{
					if(bo.Goal!=null)
						lblGoal.Text = HttpUtility.HtmlEncode(bo.Goal.Name);
					else
						lblGoal.Text = _["ACTIVITIES_BusinessOpportunityDetail_NotSpecified"];
				}
				if(bo.Product!= null)
					lblProduct.Text = HttpUtility.HtmlEncode(bo.Product.Name);
				else
					lblProduct.Text = _["ACTIVITIES_BusinessOpportunityDetail_NotSpecified"];

				// With no area, the label keeps its existing text.
				if(bo.Area!= null)
					lblArea.Text = HttpUtility.HtmlEncode(bo.Area.Name);
			}
			// This block runs on every request, postbacks included, so the persons list and its
			// callback are wired on each one.
			if (!sameCustomerAndContactPerson)
			{
				LoadContactPersonsIntoControl();	
				persons = SLCPersons_LoadContactPersonsIntoMemory();
				ContactPersons = string.Empty;
				char sep = ',';
				foreach(IBasicPerson person in persons)
				{
					ContactPersons += person.Name+sep;
				}
				// Removes the trailing separator, so "A,B," becomes "A,B"; with no persons the
				// result is an empty string.
				ContactPersons = ContactPersons.TrimEnd(sep);
			}
		}
		/// <summary>
		/// This runs after any click handler, so the button states and the persons selection
		/// reflect what the handler just did.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			#region Navigation Buttons
			// Remove is enabled only when at least one person is selected, and it then asks for
			// confirmation through the registered ConfirmAction script.
			if(SLCPersons != null)
				if(SLCPersons.AllPersons.SelectedDataSourceObjectItems!=null && SLCPersons.AllPersons.SelectedDataSourceObjectItems.Length>0)
				{
					this.ButtonRemovePersonsFromBO.Enabled = true;
					Dorledex.Functions.RegisterConfirmFunction(this);				
					this.ButtonRemovePersonsFromBO.Attributes.Add("onclick","return ConfirmAction('" + _["ACTIVITIES_BusinessOpportunityDetail_RemovePersonsConfirm"] +  "');");
				}
				else
					this.ButtonRemovePersonsFromBO.Enabled = false;
			#endregion
			
			/* READ ONLY MODE FOR CANCELATION! */
			txtDescription.ReadOnly = txtCancelation.ReadOnly = true;
			// Both text boxes are forced to read-only multi-line on every request, whatever they
			// were set to before.
			txtDescription.TextMode = txtCancelation.TextMode = TextBoxMode.MultiLine;
			
			// The cancellation panel is shown when either the main reason or the reason text is
			// non-empty.
			PanelCancelation.Visible = (!ASPNetPortal.Functions.IsEmptyString(bo.CancelationMainReasonText) || !ASPNetPortal.Functions.IsEmptyString(bo.CancelationReasonText));


			#region set selected tab
			// On the first request, a SelectedTab value (the one GetContextParams writes into
			// return URLs) overrides the tab chosen from BOTabID in Page_Load. A non-numeric value
			// falls back to the first tab.
			if(!IsPostBack && Request["SelectedTab"] != null)
			{
				try
				{					
					TabStrip1.SelectedIndex = Convert.ToInt32(Request["SelectedTab"]);	
				}
				catch
				{
					TabStrip1.SelectedIndex = 0; 
				}
			}
			#endregion
			SetGUIByRolesMembership();

			#region Read only for not editable mode
			// A non-editable detail overrides the update check from Page_Load and also makes the
			// activities list read-only.
			if(!Editable)
			{
				this.btnEdit.Enabled = false;
				BOActivities.Editable = false;					
			}
			#endregion

			lblAdvancePay.DataBind();
			lblBackPay.DataBind();

			//delete			      
			if ( PortalSecurity.IsInRole( PortalSecurity.EnumRoles.Administrator ) || PortalSecurity.IsInRole( PortalSecurity.EnumRoles.BOContactPerson ) )
			{
				// Delete is offered only to administrators or BO contact persons, and it shows a
				// browser confirm before posting back.
				this.btnDelete.Enabled = true;
			    this.btnDelete.Attributes.Add("onclick", "return confirm('" + _["ACTIVITIES_BusinessOpportunityDetail_DeleteConfirm"] + "')");
			}
			else
			{
				this.btnDelete.Enabled = false;
			}
			


		}
		#endregion
		#region Custom Code
		/// <summary>
		/// Builds a list of tab ids and a list of page view ids to remove, adding each tab together
		/// with its page view. The contact persons tab is always added, the custom tab is added
		/// when no custom control is configured, and the vehicle offers tab is added when the
		/// licence does not allow its subsystem.
		/// </summary>
		private void HideUnAllowedTabs()
		{
			ArrayList tabIDs = new ArrayList();
			ArrayList pageIDs = new ArrayList();

			Portal p = this.Page as Portal;
			bool canUseSales = p.portalBase.License.IsSubsystemAllowed( Talteria.CRM.Core.Licensing.License.Subsystems.Kriticky_Zpusob_Obchodovani );

			tabIDs.Add( "ContactPersonsTab" );
			pageIDs.Add( "page4" );

			// When both settings are present, the custom control is loaded here during Load
			// instead of its tab being removed.
			if ( ASPNetPortal.Functions.IsEmptyString( customControlPath ) || ASPNetPortal.Functions.IsEmptyString( customContolTabName ) )
			{
				tabIDs.Add( "TabCustom" );
				pageIDs.Add( "MpCustomCont" );
			}
			else
				LoadCustomControl();

			if (!canUseSales)
			{
				tabIDs.Add("TabVehicleOffers");
				pageIDs.Add("MpVehicleOffers");
			}


			string[] tabs = new string[ tabIDs.Count ];
			tabIDs.CopyTo( tabs );

			string[] pages = new string[ pageIDs.Count ];
			pageIDs.CopyTo( pages );

			Dorledex.Components.Functions.RemoveUnusedTabs( tabs, TabStrip1, PortalEnumerationTypes.TabSeparatorPosition.Middle );
			Dorledex.Components.Functions.RemoveUnusedPageViews( pages, MultiPage1 );
		}
		/// <summary>
		/// When the request has no IdBusinessOpportunity, the path is rewritten so the current
		/// query gains both ids. For example, query "a=1" with id 7 becomes
		/// "a=1&amp;IdBusinessOpportunity=7&amp;idContact=" plus the customer's GUID; an empty
		/// query gives a string that starts with "&amp;".
		/// </summary>
		private void LoadCustomControl()
		{				
			// the custom control (the contract detail) reads the opportunity and its customer from the request
			if (Request["IdBusinessOpportunity"] == null && bo != null)
				Context.RewritePath(Request.FilePath, Request.PathInfo, Request.Url.Query.TrimStart('?') + "&IdBusinessOpportunity=" + BusinessOpportunityId + "&idContact=" + bo.CustomerId);
			Control c = LoadControl( customControlPath );
			if ( c != null )
			{
				// one id on every request, so that its postbacks (its back button) find it
				c.ID = "CustomControl";
				TabCustom.Text = customContolTabName;
				PlaceHolderCustomCont.Controls.Add( c );
			}
		}
		#endregion
		#region helper methods
		/// <summary>
		/// Tries the ModuleId property first, then the mID query value, then -1 when mID is not a
		/// number. A missing mID converts to 0.
		/// </summary>
		private int SetModuleId()
		{
			int id_Module;
			try
			{
				id_Module = this.ModuleId;
			}
			catch
			{
				try
				{
					id_Module = Convert.ToInt32(Request.QueryString["mID"]);
				}
				catch
				{
					id_Module = -1;
				}
			}
			return id_Module;
		}
		
		/// <summary>
		/// Turns off the persons control's special functions and search, and hooks the custom-load
		/// callback so the control takes its rows from this detail rather than loading them itself.
		/// </summary>
		private void LoadContactPersonsIntoControl()
		{
			if (SLCPersons != null)
			{
				SLCPersons.AllPersons.MaximumOfSelectedItems = -1;
				SLCPersons.AllPersons.SpecialFunctionsVisible = false;
				SLCPersons.AllPersons.ShowSearchingCapability = false;
				SLCPersons.CustomLoadPersons += new ASPNetPortal.DesktopModules.Contacts.Persons.GetPersonsEventHandler(SLCPersons_LoadContactPersonsIntoMemory );
			}
		}
				
		
		/// <summary>
		/// Page_Load also calls this directly. When customer and contact person are the same, it
		/// returns the current field, which may still be null.
		/// </summary>
		private IBasicPerson[]  SLCPersons_LoadContactPersonsIntoMemory()
		{
			if (!sameCustomerAndContactPerson)
				persons = BusinessOpportunityServices.ListContactPersonsForBusinessOpportunity(BusinessOpportunityId);
			return persons;			
		}
		private void SetGUIByRolesMembership()
		{
			bool currentUserIsManager = false;
			if ( bo != null && bo.AccountManagerName != null )
				currentUserIsManager = bo.AccountManagerName.ToLower() == HttpContext.Current.User.Identity.Name.ToLower();
		}
		/// <summary>
		/// Turns null into an empty string and returns any other value unchanged; no encoding is
		/// done here.
		/// </summary>
		private string EncodeValue(string _Value)
		{
			string returnValue = "";
			if (_Value !=string.Empty && _Value !=null)
			{
				returnValue = _Value;
			}
			return returnValue;
		}
		#region Static methods
		/// <summary>
		/// Redirect to this Control
		/// </summary>
		/// <param name="control"></param>
		/// <param name="contextParams"></param>
		public static void Redirect(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams)
		{
			control.Redirect(typeof(BusinessOpportunityDetail),contextParams);
		}
		#endregion
		#endregion
		#region context params
		/// <summary>
		/// Builds the return URL for pages opened from here. CheckAndRebuildUri rebuilds it from
		/// the current URL with SelectedTab and ID, so OnPreRender can reopen the same tab on
		/// return; the result is URL-encoded and stored under GoBackURL.
		/// </summary>
		internal System.Collections.Hashtable GetContextParams()
		{
			System.Collections.Hashtable contextParams = new System.Collections.Hashtable();
			System.Uri newUri = Request.Url;
			string encodedReturnUrl= Coral.Components.StringFunctions.CheckAndRebuildUri(newUri,
				"SelectedTab=" + TabStrip1.SelectedIndex.ToString()+
				"&ID=" + businessOpportunityId.ToString());
			contextParams.Add( "GoBackURL", Server.UrlEncode(encodedReturnUrl) ) ;
			return contextParams;
		}
		#endregion
		#region Click events
		/// <summary>
		/// The edit page receives the id and the current absolute URL, URL-encoded, to return to.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			System.Collections.Hashtable contextParams = new System.Collections.Hashtable();
			contextParams.Add("Id", BusinessOpportunityId.ToString());
			contextParams.Add("GoBackUrl", Server.UrlEncode(Request.Url.AbsoluteUri));
			
			BusinessOpportunityEditControl.Redirect(this, contextParams);
		}

		/// <summary>
		/// The delete call comes first, and bo, loaded at init, still holds the customer that picks
		/// the redirect. A person customer goes to that person's information; any other customer
		/// type goes to the firm's opportunities list.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			BusinessOpportunityServices.DeleteBusinessOpportunity(BusinessOpportunityId);
			if(bo != null)
			{
				if(bo.CustomerType == (int)DomainEntities.BusinessOpportunityCustomerType.CD_PRSN)				// person
					ShowPersonDetail.Redirect(bo.CustomerId, PersonDetail.PersonDetailEnum.Informations);
				else									// firm
					ShowFirmDetail.Redirect(bo.CustomerId, FirmDetail.FirmDetailEnum.BusinessOpportunities);		
			}				
		}
		private void btnStorno_Click(object sender, System.EventArgs e)
		{
			GoBack();
		}
		/// <summary>
		/// Each selected person is removed with its own service call. The list is rebound only
		/// while visible, so the removed persons disappear in the same response.
		/// </summary>
		private void ButtonRemovePersonsFromBO_Click(object sender, System.EventArgs e)
		{
			if(SLCPersons != null)
				if(SLCPersons.AllPersons.SelectedDataSourceObjectItems != null && 
					SLCPersons.AllPersons.SelectedDataSourceObjectItems.Length>0)
				{
					System.Collections.ArrayList translationTable = new System.Collections.ArrayList();
					translationTable.AddRange(SLCPersons.AllPersons.SelectedDataSourceObjectItems);

					foreach(IBasicPerson person in translationTable)
						BusinessOpportunityServices.RemoveContactPersonFromBusinessOpportunity(BusinessOpportunityId, person.Id_Contact);
							
					if (SLCPersons.Visible)
						SLCPersons.BindListingControl();
				}
		}
		/// <summary>
		/// Passes the return URL, the opportunity id and, when a headquarters is known, its contact
		/// id to the assign page. Nothing happens when SLCPersons is null.
		/// </summary>
		private void ButtonAddPersonsToBO_Click(object sender, System.EventArgs e)
		{
			System.Collections.Hashtable contextParams = GetContextParams();
			contextParams.Add("OpportunityId",BusinessOpportunityId);
			if( Dorledex.Components.Functions.HQ != null )
				contextParams.Add("idCustomer",Dorledex.Components.Functions.HQ.Id_Contact.ToString());

			if(SLCPersons != null)
				AssignPersonsToBusinessOpportunity.Redirect(SLCPersons, contextParams);
		}

		/// <summary>
		/// Registers a script that opens the print page for this id in a new window, then focuses
		/// it and calls print after 1000 ms so the page has time to load.
		/// </summary>
		private void btnPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		    string printRedirectScript=@"
                      <script language='JavaScript'>
                      <!--                      
                        var openedWindow = window.open('" + Dorledex.Functions.GetCurrentFullURL+ @"/DesktopModules/Activities/PrintBODetail.aspx?Id=" +
                                                     BusinessOpportunityId + @"', '_blank', 'location=no,menubar=no,resizable=yes,scrollbars=yes,status=yes,toolbar=no,left=200,top=150,height=480,width=640');                      
                        setTimeout('openedWindow.focus();openedWindow.print()', 1000);                        
                      //-->
                      </script>
                      ";

		    Page.RegisterClientScriptBlock("PrintScript", printRedirectScript);
		}
		#endregion
		#region Web Form Designer generated code
		
		/// <summary>
		/// InitializeComponent must run first, because it parses the id and loads bo, and the
		/// user-fields loader below needs that id. With id -1 the loader receives a null entity.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);

			if(UserFieldsLoader != null)
			{
				Ixleria.Core.IKeyEntity entityId = null;
				if (BusinessOpportunityId != -1) 
					entityId = new Ixleria.Core.KeyEntity( BusinessOpportunityId, Ixleria.Core.ExternalTypes.Activities_BO );
				UserFieldsLoader.GetUserFields(entityId, Ixleria.Core.ExternalTypes.Activities_BO);
			}
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

			this.btnPrint.Click += new ImageClickEventHandler(btnPrint_Click);

			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
			this.ButtonRemovePersonsFromBO.Click +=new EventHandler(ButtonRemovePersonsFromBO_Click);
			this.ButtonAddPersonsToBO.Click +=new EventHandler(ButtonAddPersonsToBO_Click);

			#region find BO
			try
			{
				BusinessOpportunityId = int.Parse(Request.QueryString["id"]);				
			}
			catch 
			{
				BusinessOpportunityId = -1;
			}
			bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(BusinessOpportunityId);
			if(bo != null)
			{
				// for the user interface and support permissions UPDATE
				Permissions.Entity = Talteria.CRM.Permission.Entities.EnumEntityType.AM_BusinessOpportunity;
				Permissions.IdEntity = bo.PrimaryKey;					
			}
			#endregion
		}
		#endregion

		public enum BODetailTabs
		{
			Activity			= 0, // /"Detail"
			Contacts			= 1, // /"Kontaktní osoby"
		}
	}
}
