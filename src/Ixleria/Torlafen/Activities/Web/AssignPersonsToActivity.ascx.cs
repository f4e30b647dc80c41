/*
 * Lets a user pick contact persons for an activity in one of two modes, chosen by whether the
 * request has AssignOnlyOne. Without it, several persons may be selected and each is added to the
 * activity through ActivityServices before GoBack. With it, the page is a popup that needs
 * HiddenName, TextName, divName and hiddCustomer. There the single chosen person is written into
 * the opener window's form by generated JavaScript, and then the popup closes. OnInit reads the
 * customer parameters and sets the selection limit before Page_Load runs. Page_Load then excludes
 * persons already on the activity, either directly or through the FindPersonsByExample callback
 * when a customer GUID is known.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Services;

namespace Ixleria.Torlafen.Activities.Web
{
	///<summary>
	/// Summary description for AssignPersonsToActivity.
	///</summary>
	public class AssignPersonsToActivity : ActivityBaseWebForm
	{

    #region Private variables
    /// <summary>
    /// These hold names of fields in the opener window's form; when one stays empty,
    /// ConstructJSForSelectingPerson leaves out the script part for that field.
    /// </summary>
    private string mailBoxId = "";
    private string phoneNumberBoxId = "";
    private string firmText = "";
    private string firmHidden = "";
    private string firmDIV = "";
    #endregion

    #region Protected properties
    /// <summary>
    /// -1 when no ActivityId is given in multi mode; it stays 0 in single mode, where no activity
    /// id is read.
    /// </summary>
    protected int idActivity;
    protected bool assignOne;
    /// <summary>
    /// Loaded only in multi mode when ActivityId is present, so it is null in single mode.
    /// </summary>
    private Ixleria.Torlafen.Activities.Entities.IActivity activity = null;
    #endregion

    #region Controls
    public ASPNetPortal.DesktopModules.Contacts.Persons SLCPersonsList;
    protected System.Web.UI.WebControls.Button ButtonChoosePerson;
    protected System.Web.UI.WebControls.Button btnStorno;
    protected ASPNetPortal.Components.WebControls.Panel PanelFunctionButtons;
    protected ASPNetPortal.FirmsNavigation Navigation;

    /// <summary>
    /// Set only in single mode, where Page_Load throws if any of the three is missing.
    /// </summary>
    private string hiddenName;
    private string textName;
    private string divName;

    /// <summary>
    /// Filled in OnInit in single mode only; IdCustomer may be null when the request lacks it.
    /// </summary>
    private string hiddCustomer;
    private string IdCustomer;
    #endregion

    /// <summary>
    /// Returns a headquarter of the customer of the activity given in the request.
    /// </summary>
    public override Torlafen.Contacts.PublicEntities.IBasicHeadQuarters HeadQuarter
    {
      get
      {
        // With a missing or non-integer ActivityID, activityId stays 0 and the property returns
        // null. For example, ActivityID=15 loads activity 15 and, if it has a customer, converts
        // that id to a Guid.
        Guid customerId = Guid.Empty;
        int activityId = 0;
        if (ASPNetPortal.Functions.IsConvertibleToInt32(HttpContext.Current.Request["ActivityID"]))
          activityId = Convert.ToInt32(HttpContext.Current.Request["ActivityID"]);

        if (activityId > 0)
        {
          Ixleria.Torlafen.Activities.Entities.IActivity currentActivity = ActivityServices.GetActivityByPrimaryKey(activityId);
          if (currentActivity != null && currentActivity.CustomerId != (NullableGuid) (string) null)
            customerId = new Guid(currentActivity.CustomerId.ToString());
        }

        if (customerId != Guid.Empty)
        {
          Torlafen.Contacts.PublicEntities.IBasicContact contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(customerId);
          Torlafen.Contacts.PublicEntities.IBasicHeadQuarters headQuarter = contact as Torlafen.Contacts.PublicEntities.IBasicHeadQuarters;
          // A customer that is itself a headquarters is returned as is; otherwise the contact's
          // primary headquarters is loaded. If neither case applies, the result is null.
          if (headQuarter == null && contact != null && contact.Id_PrimaryHQ != Torlafen.Contacts.Support.NullableGuid.Null)
            headQuarter = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey((Guid) contact.Id_PrimaryHQ) as Torlafen.Contacts.PublicEntities.IBasicHeadQuarters;
          return headQuarter;
        }
        else
          return null;
      }
    }

    #region Events
    private void Page_Load(object sender, System.EventArgs e)
		{
      // Zjistuji parametry
      if (Request["AssignOnlyOne"] == null)
      {
        // Nemam AssignOnlyOne, asi se volam z Entit
        if (Request["ActivityId"] == null)
          idActivity = -1;
        else
        {
          // Request keys are matched case-insensitively, so this is the same value HeadQuarter
          // reads as ActivityID. A non-numeric value makes Convert.ToInt32 throw.
          idActivity = Convert.ToInt32(Request["ActivityId"]);
          this.activity = ActivityServices.GetActivityByPrimaryKey(idActivity);

        }
      }
      else
      {

        //        Volam se z composera - chci pouze 1 kontaktni osobu
        assignOne = true;
        // A missing required parameter throws ActivityGeneralException and aborts the request.
        if (Request["HiddenName"] == null)
          throw new TALTERIA.CRM.Core.Exceptions.Activities.ActivityGeneralException("HiddenName parameter is missing.");
        else
          hiddenName = Request["HiddenName"];
        if (Request["TextName"] == null)
          throw new TALTERIA.CRM.Core.Exceptions.Activities.ActivityGeneralException("TextName parameter is missing.");
        else
          textName = Request["TextName"];

        if (Request["divName"] == null)
          throw new TALTERIA.CRM.Core.Exceptions.Activities.ActivityGeneralException("divName parameter is missing.");
        else
          divName = Request["divName"];

        // The optional field names below stay empty when absent, which suppresses the matching
        // script fragment.
        if (Request["mailBox"] != null)
          mailBoxId = Request["mailBox"].ToString();

        if (Request["phoneBox"] != null)
          phoneNumberBoxId = Request["phoneBox"].ToString();

        if (Request["firmText"] != null)
          firmText = Request["firmText"].ToString();

        if (Request["firmHidden"] != null)
          firmHidden = Request["firmHidden"].ToString();

        if (Request["firmDIV"] != null)
          firmDIV = Request["firmDIV"].ToString();
      }

      //  Zjistim lide, kteri jiz jsou k aktivite pripojeni // exclude them
      System.Collections.ArrayList personsAlreadyInActivity = new System.Collections.ArrayList();
      // In single mode no activity id is known, so existing persons are not looked up.
      if (assignOne == false)
      {
        Torlafen.Contacts.PublicEntities.IBasicPerson[] alreadyInActivity = ActivityServices.ListContactPersonsForActivity(idActivity);
        foreach (Torlafen.Contacts.PublicEntities.IBasicPerson person in alreadyInActivity)
          personsAlreadyInActivity.Add(person.Id_Contact);
      }
      // HACK - musim pridat jeste tu osobu, co je jako ShortInfo
      // protoze pri vyberu v Activity composeru nemam ji ulozenou a nedostala se mi tedy to ukladani nad aktivitou
      // odchytit do listu prirazenych kontaktnich osoob
      if(activity != null)
        if(!activity.ContactPersonId.IsNull)
          if (personsAlreadyInActivity.Contains(activity.ContactPersonId.ToGuid()) == false)
            personsAlreadyInActivity.Add(activity.ContactPersonId.ToGuid());

      // IdCustomer comes from the request in OnInit. When it is missing, hiddCustomer is used if
      // it parses as a GUID. In multi mode both are null, so the else branch below runs.
      if (IdCustomer == null && ASPNetPortal.Functions.IsConvertibleToGuid(hiddCustomer))
        IdCustomer = hiddCustomer;

      // With a customer GUID, the list fetches its rows from FindPersonsByExample, which applies
      // the exclusions itself; otherwise the exclusions are handed to the list directly.
      if (ASPNetPortal.Functions.IsConvertibleToGuid(IdCustomer))
        SLCPersonsList.CustomLoadPersons += new ASPNetPortal.DesktopModules.Contacts.Persons.GetPersonsEventHandler(FindPersonsByExample);
      else
        SLCPersonsList.ExcludedIds = (Guid[]) personsAlreadyInActivity.ToArray(typeof(Guid));
    }
    
    /// <summary>
    /// The base runs first. In single mode the cancel button then closes the popup on the client,
    /// and firm navigation is hidden.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      if (assignOne == true)
      {
        btnStorno.Attributes["onclick"] = "javascript:window.close();";
        Navigation.Visible = false;
      }
      
      // DataBind resolves any data-binding expressions on the two buttons on each render.
      ButtonChoosePerson.DataBind();
      btnStorno.DataBind();
      
      SLCPersonsList.AllPersons.SpecialFunctionsVisible = false;
    }
    
    /// <summary>
    /// With no selection, the handler only goes back. In single mode it writes the script for the
    /// first selected person and returns before GoBack, because the script itself closes the
    /// window.
    /// </summary>
    protected void ButtonChoosePerson_Click(object sender, System.EventArgs e)
    {

      object[] selectedPersons = SLCPersonsList.AllPersons.SelectedDataSourceObjectItems;

      if(selectedPersons != null && selectedPersons.Length > 0)
      {
        // tohle aby to nepslo 2x
        ButtonChoosePerson.Enabled = false;
      
        System.Collections.ArrayList personList = new System.Collections.ArrayList();
        personList.AddRange(selectedPersons);

        // Each selected item is cast to IBasicPerson; an item of another type throws
        // InvalidCastException here.
        foreach(Torlafen.Contacts.PublicEntities.IBasicPerson person in personList)
        {
          if (assignOne)
          {
            Response.Write(ConstructJSForSelectingPerson(person));
            return;
          }
          ActivityServices.AddContactPersonToActivity(idActivity, person.Id_Contact);
        }
      }

      GoBack();
    }
    
    private void btnStorno_Click(object sender, System.EventArgs e)
    {
      GoBack();
    }

    #endregion
    
    #region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// This runs before InitializeComponent and base.OnInit, so the selection limit and
			// FirmId are set before the list initializes. The limit is -1 in multi mode and 1 in
			// single mode.
			if (Request["AssignOnlyOne"] == null) // Volani z Entity - vybirame libovolne mnozstvi osob
				SLCPersonsList.AllPersons.MaximumOfSelectedItems = -1;
			else // Volam se z composeru.Chci pouze 1 kontaktni osobu
			{
				SLCPersonsList.AllPersons.MaximumOfSelectedItems = 1;
				if (Request["hiddCustomer"] == null)
					throw new TALTERIA.CRM.Core.Exceptions.Activities.ActivityGeneralException("hiddCustomer parameter is missing.");
				else
					hiddCustomer = Request["hiddCustomer"];
				// IdCustomer may be null here, in which case FirmId is also set to null.
				IdCustomer = Request["IdCustomer"];
				SLCPersonsList.FirmId = IdCustomer;
			}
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
      this.ButtonChoosePerson.Click += new System.EventHandler(this.ButtonChoosePerson_Click);
      this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
      this.Load += new System.EventHandler(this.Page_Load);
      this.SLCPersonsList.AllPersons.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(this.SLCPersonsList_ItemDoubleClicked);

    }
    #endregion
    
    #region More implementation
    /// <summary>
    /// A double-click on a row acts like selecting that one person and confirming. An empty key is
    /// ignored, and any exception from the lookup, cast, add or GoBack is swallowed, leaving the
    /// page as it was.
    /// </summary>
    private void SLCPersonsList_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
    {
      // vyber osobu a vrat se zpet
      if(ASPNetPortal.Functions.IsEmptyString(e.PrimaryKeyValue.ToString()) == false)
      {
        try
        {
          Torlafen.Contacts.PublicEntities.IBasicPerson person = (Torlafen.Contacts.PublicEntities.IBasicPerson) Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(new Guid(e.PrimaryKeyValue.ToString()));
          if (assignOne)
          {
            Response.Write(ConstructJSForSelectingPerson(person));
            return;
          }
          ActivityServices.AddContactPersonToActivity(idActivity, person.Id_Contact);

          GoBack();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Rebuilds the same exclusion list as Page_Load and searches non-deleted persons with an OR
    /// search. It limits the search to IdCustomer when that is a GUID, or else passes Guid.Empty as
    /// a string.
    /// </summary>
    private Torlafen.Contacts.PublicEntities.IBasicPerson[] FindPersonsByExample()
    {
      Torlafen.Contacts.PublicEntities.IBasicPersonSearchExample example = new Torlafen.Contacts.PublicEntities.BasicPersonSearchExample();
      example.IsDeleted = Torlafen.Contacts.Support.NullableBool.False;

      //  Zjistim lide, kteri jiz jsou k aktivite pripojeni
      System.Collections.ArrayList personsAlreadyInActivity = new System.Collections.ArrayList();
      if (assignOne == false)
      {
        Torlafen.Contacts.PublicEntities.IBasicPerson[] alreadyInActivity = ActivityServices.ListContactPersonsForActivity(idActivity);
        foreach (Torlafen.Contacts.PublicEntities.IBasicPerson person in alreadyInActivity)
          personsAlreadyInActivity.Add(person.Id_Contact);
      }
      // HACK - musim pridat jeste tu osobu, co je jako ShortInfo
      // protoze pri vyberu v Activity composeru nemam ji ulozenou a nedostala se mi tedy to ukladani nad aktivitou
      // odchytit do listu prirazenych kontaktnich osoob
      if(activity != null)
        if(!activity.ContactPersonId.IsNull)
          if (personsAlreadyInActivity.Contains(activity.ContactPersonId.ToGuid()) == false)
            personsAlreadyInActivity.Add(activity.ContactPersonId.ToGuid());

      if (IdCustomer == null && ASPNetPortal.Functions.IsConvertibleToGuid(hiddCustomer))
        IdCustomer = hiddCustomer;

      if (ASPNetPortal.Functions.IsConvertibleToGuid(IdCustomer))
        return Ixleria.Torlafen.Contacts.Services.Contacts.FindPersonsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.OR, null, (Guid[]) personsAlreadyInActivity.ToArray(typeof(Guid)), IdCustomer);
      else
        return Ixleria.Torlafen.Contacts.Services.Contacts.FindPersonsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.OR, null, (Guid[]) personsAlreadyInActivity.ToArray(typeof(Guid)), Guid.Empty.ToString());
    }

    /// <summary>
    /// Passes only ActivityId, so the target page opens in multi mode for that activity.
    /// </summary>
    public static void Redirect(ASPNetPortal.PortalModuleControl control, int idActivity)
    {
      control.Redirect(typeof(AssignPersonsToActivity), "ActivityId", idActivity.ToString());
    }

    /// <summary>
    /// Carries caller-supplied parameters, so callers can pass AssignOnlyOne and the single-mode
    /// fields.
    /// </summary>
    public static void Redirect(ASPNetPortal.PortalModuleControl control, Hashtable contextParams)
    {
      control.Redirect(typeof(AssignPersonsToActivity), contextParams, false);
    }

    public static string GetRedirectURL(ASPNetPortal.PortalModuleControl control, Hashtable contextParams)
    {
      return control.GetRedirectURL(typeof(AssignPersonsToActivity), contextParams);
    }
    #endregion

    #region Address JS metodies
    /// <summary>
    /// Construct JS for person
    /// </summary>
    /// <returns>
    /// JS for selecting person
    /// </returns>
    private string ConstructJSForSelectingPerson(Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson person)
    {
      // Doubled braces are literal braces for String.Format. The placeholders are {0} the name
      // text field, {1} the person name, {2} the hidden id field, {3} the contact id, {4} the div
      // to show, and {5} to {9} the optional fragments built below.
      string js = @"
                              <script language=""javascript"">
                                if (window.opener.document.forms[0].{0}) 
                                {{
                                  window.opener.document.forms[0].{0}.value = '{1}';   
										window.opener.document.forms[0].{0}.focus();
										window.opener.document.forms[0].{0}.blur();
                                  window.opener.document.forms[0].{2}.value = '{3}'; 
                                  window.opener.document.all['{4}'].style.display = '';                       
                                  {5}
                                  {6}
                                  {7}
                                  {8}
                                  {9}
                                }}
                                window.close();
                              </script>";

      string sPhoneJS = "";
      // Each fragment is built only when its field name was passed. Otherwise it stays empty, and
      // its placeholder leaves nothing in the script.
      if(this.phoneNumberBoxId != String.Empty)
        sPhoneJS = String.Format(@"
                                window.opener.document.forms[0].{0}.value = '{1}';
                                window.opener.document.forms[0].{0}.focus();
                                window.opener.document.forms[0].{0}.blur();
                                ", this.phoneNumberBoxId, ASPNetPortal.Functions.Nz(person.Phone,"", "Number"));

      string sMailJS = "";
      if(this.mailBoxId != String.Empty)
        sMailJS = String.Format(@"window.opener.document.forms[0].{0}.value = '{1}';", this.mailBoxId, ASPNetPortal.Functions.Nz(person.Email,"", "Address"));

      string sFirmTonJS = "";
      // The firm name is written only when the person has a non-empty primary HQ name, and the
      // firm id only when Id_PrimaryHQ is not null.
      if(this.firmText != String.Empty && person.PrimaryHQName != String.Empty)        
        sFirmTonJS = String.Format(@"window.opener.document.forms[0].{0}.value = '{1}';", this.firmText, person.PrimaryHQName);

      string sFirmHiddenJS = "";
      if(this.firmHidden != String.Empty && person.Id_PrimaryHQ != Torlafen.Contacts.Support.NullableGuid.Null)
        sFirmHiddenJS = String.Format(@"window.opener.document.forms[0].{0}.value = '{1}';", this.firmHidden, person.Id_PrimaryHQ.ToString());

      string sFirmDIVJS = "";
      if(this.firmDIV != String.Empty)
        sFirmDIVJS = "window.opener.document.all['" + firmDIV + "'].style.display = ''";

      // Only the person name goes through RepairInvalidCharactersInJSStrings; the field names and
      // other values are inserted as they are.
      js = String.Format(js, this.textName, Dorledex.Functions.RepairInvalidCharactersInJSStrings(person.Name), this.hiddenName, person.Id_Contact.ToString(), this.divName, sPhoneJS, sMailJS, sFirmTonJS, sFirmHiddenJS, sFirmDIVJS);
      
      return js;
    }
    #endregion
	}
}
