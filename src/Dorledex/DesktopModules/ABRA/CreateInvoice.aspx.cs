/*
 * Serves a page that creates an invoicing for a firm, or opens an existing one to edit it, show it
 * read-only for mail, set its invoice number or change its state. The constructor reads the query
 * into read-only flags and loads the firm and, when an invoicing id is given, its row and items.
 * Page_Load copies those items into a DataTable kept in ViewState, and the add, edit and delete
 * handlers change that table until save. Saving takes two clicks: the first click of the save
 * button only sets IsSavePreviewUsed so OnPreRender locks the form, and the second writes the
 * invoicing and its items through the Invoicing service, creates an activity for a new one and
 * sends a mail. OnPreRender sets the visibility and enabled state of most controls from the flags,
 * so it must run after the event handlers have changed them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;

using ASPNetPortal;
using ASPNetPortal.UserControls;
using ASPNetPortal.DesktopModules.Contacts;
using ASPNetPortal.Components;
using FirmDetail = ASPNetPortal.DesktopModules.Contacts.FirmDetail;
using Dorledex.Components;
using Dorledex.Projects.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.PublicEntities.ActivitySupport;
using Ixleria.Torlafen.Contacts.PublicEntities.PersonSupport;
using Ixleria.Torlafen.Contacts.PublicEntities.HeadQuartersSupport;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.WebControls;
using Ixleria.Torlafen.Activities.Web;
using Ixleria.Torlafen.Activities.Shared;
using NullableGuid = Ixleria.Torlafen.Activities.Shared.NullableGuid;
using Ixleria.Torlafen.Activities.OQL.Filtering;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Dorledex.Projects.Entities;
using TALTERIA.CRM.ABRA.Services; 
using TALTERIA.CRM.Core.Exceptions.Activities;

namespace Dorledex.DesktopModules.ABRA
{
		/// <summary>
		/// ASP.NET creates a new page object for each request, so the read-only fields below are
		/// set once from that request's query in the constructor; state that must survive postbacks
		/// goes to ViewState instead.
		/// </summary>
		public class CreateInvoice : Portal
		{
    
      #region Definition of URL parameter names
      /// <summary>
      /// These names are read by the constructor and written by the static Redirect methods, so
      /// both sides must stay in step; the text of IdHqParamName is also used in LoadData as the
      /// property name that gives each contact person's value.
      /// </summary>
      private const string IdHqParamName="Id_Contact";
      private const string IdInvoicingParamName ="idInvoicing";
      private const string IsPreviewForMailParamName ="Mail";
      private const string IsInvoicingNumberViewParamName ="InvoiceNumber";
      private const string IsInternalParamName="Internal";
      private const string IsPeriodicalOnCreateParamName = "IsPeriodical"; 
      #endregion

      #region Class local data members
      
          /// <summary>
          /// Read once when the type is first used and shared by all requests; a missing setting
          /// converts to 0, and SaveActivity throws when no activity type has the resulting key.
          /// </summary>
          private static int relatedActivityId = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["CreatedInvoiceRelatedActivityId"]);
      /// <summary>
      /// Stays 1 unless the query carries a numeric idInvoicing or saving a new invoicing replaces
      /// it with the id the service returns; SendMail and the number and state handlers use it.
      /// </summary>
      private int IdInvoicing=1;
      /// <summary>
      /// The invoicing's own row, table 0 of the service's DataSet; null unless both an invoicing
      /// id and a firm are known, and the number and state handlers read its first row for their
      /// mails.
      /// </summary>
      protected System.Data.DataTable IvoicingTable;
      
      /// <summary>
      /// The invoicing's item rows, table 1 of the same DataSet, copied into
      /// DataSourceForInvoiceItems on the first load.
      /// </summary>
      private System.Data.DataTable IvoicingItemsTable;
    	
      /// <summary>
      /// Set by DoPreview to the selected project's order id; stays null when no project is
      /// selected.
      /// </summary>
      public string orderID;

      /// <summary>
      /// True when the query gives a numeric invoicing id, so an existing invoicing is opened
      /// rather than a new one created.
      /// </summary>
      private readonly bool IsPreviewUsed=false;
      private readonly bool IsPreviewForMail=false;
      private readonly bool IsInvoicingNumberView=false;
      private readonly bool IsInternal=false;
      /// <summary>
      /// Empty when neither the query nor the invoicing gives a firm; Page_Load then calls GoBack
      /// rather than importing items.
      /// </summary>
      public readonly System.Guid IdHq=System.Guid.Empty;
      /// <summary>
      /// Null while IdHq is empty; LoadData, SendMail, SaveActivity's title and the mail handlers
      /// read its name and details directly, so they rely on a firm being known.
      /// </summary>
      private readonly IHeadQuarters Hq=null;
      
      /// <summary>
      /// True for an opened invoicing that is shown neither for mail nor for its number. When true,
      /// save updates the invoicing in place instead of adding one.
      /// </summary>
      private readonly bool IsEditable=false;

      /// <summary>
      /// Set from IsPeriodical=true in the query, as Redirect(firmId, true) writes it; only the
      /// first load uses it, to tick the periodical check box.
      /// </summary>
      private readonly bool IsPeriodical=false;

      /// <summary>
      /// The page's state from the query: the firm (given, or the one of the invoicing), the
      /// invoicing opened with its row and items, and the view (mail preview, invoice number,
      /// internal invoice, a new periodical one). An opened invoicing is editable unless it is
      /// shown for the mail or for its number.
      /// </summary>
      public CreateInvoice()
      {
        // The fields are readonly and can only be assigned in the constructor, so the query is
        // read here through the current HTTP context.
        HttpRequest request = HttpContext.Current.Request;
        IsPreviewForMail = QueryFlag(request, IsPreviewForMailParamName);
        IsInvoicingNumberView = QueryFlag(request, IsInvoicingNumberViewParamName);
        IsInternal = QueryFlag(request, IsInternalParamName);
        IsPeriodical = QueryFlag(request, IsPeriodicalOnCreateParamName);
        // A missing or non-numeric id leaves IdInvoicing at 1 and the page in create mode.
        if(ASPNetPortal.Functions.IsConvertibleToInt32(request[IdInvoicingParamName]))
        {
          IdInvoicing = Convert.ToInt32(request[IdInvoicingParamName]);
          IsPreviewUsed = true;
        }
        // A firm id in the query wins; only when it is missing or not a Guid and an invoicing was
        // opened is the firm looked up from the invoicing id.
        if(ASPNetPortal.Functions.IsConvertibleToGuid(request[IdHqParamName]))
          IdHq = new System.Guid(request[IdHqParamName]);
        else if(IsPreviewUsed)
          IdHq = TALTERIA.CRM.ABRA.Services.Invoicing.GetContactIDFromInvocingID(IdInvoicing);
        if(IdHq != System.Guid.Empty)
          Hq = Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById(IdHq);
        // Both tables stay null for a new invoicing, and LoadData then skips every stored
        // invoicing field.
        if(IsPreviewUsed && IdHq != System.Guid.Empty)
        {
          DataSet invoicing = TALTERIA.CRM.ABRA.Services.Invoicing.GetSingleInvoicingByFirm(IdHq, IdInvoicing);
          IvoicingTable = invoicing.Tables[0];
          IvoicingItemsTable = invoicing.Tables[1];
        }
        // Example: ?idInvoicing=5&Mail=true gives IsPreviewUsed and IsPreviewForMail true, so
        // IsEditable is false and the page is read-only; ?idInvoicing=5 alone makes it editable.
        IsEditable = IsPreviewUsed && !IsPreviewForMail && !IsInvoicingNumberView;
      }

      /// <summary>
      /// True only when the parameter converts to a bool and that bool is true; missing or
      /// unparsable values give false. Convert.ToBoolean ignores case, so the "True" that
      /// bool.ToString writes in Redirect counts.
      /// </summary>
      private static bool QueryFlag(HttpRequest request, string name)
      {
        return ASPNetPortal.Functions.IsConvertibleToBool(request[name]) && Convert.ToBoolean(request[name]);
      }
      #endregion

      #region Controls
			protected System.Web.UI.HtmlControls.HtmlInputRadioButton RadioButtonItemType1;
			protected System.Web.UI.HtmlControls.HtmlInputRadioButton RadioButtonItemType2;
			protected System.Web.UI.HtmlControls.HtmlInputRadioButton RadioButtonItemType3;
			protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenBasePrice;
			protected System.Web.UI.WebControls.Label LabelInvoiceHeader;
			protected ContactLabel LabelHq;
			protected System.Web.UI.WebControls.HyperLink HyperlinkGoToEditInvoiceNumber;
			protected System.Web.UI.WebControls.HyperLink HyperlinkGoToEditInvoiceNumberInternal;
			protected System.Web.UI.WebControls.HyperLink HyperlinkFirmICO;
			protected System.Web.UI.WebControls.HyperLink HyperlinkFirmEmail;
			protected ASPNetPortal.Components.WebControls.Panel PanelPreview;
			protected System.Web.UI.WebControls.Label LabelErrorMailSendMessage;
			protected System.Web.UI.WebControls.Label LabelFirmDIC;
			protected System.Web.UI.WebControls.Label LabelFirmPhone;
			protected System.Web.UI.WebControls.Label LabelFirmFax;
			protected System.Web.UI.WebControls.Label LabelFirmAddressZIP;
			protected System.Web.UI.WebControls.Label LabelFirmAddressCity;
			protected System.Web.UI.WebControls.Label LabelFirmAddressCountry;
			protected System.Web.UI.WebControls.Label LabelFirmAddressStreet;
			protected System.Web.UI.WebControls.Label LabelDateOfTaxation;
			protected System.Web.UI.WebControls.Label LabelDateOfExposure;
			protected System.Web.UI.WebControls.Label LabelDateOfCycleStart;
			protected System.Web.UI.WebControls.Label LabelItemFinalPrice;
			protected System.Web.UI.WebControls.Label LabelItemUnitPrice;
			protected System.Web.UI.WebControls.Label LabelItemPrice;
			protected System.Web.UI.WebControls.Label LabelItemUnit;
			protected System.Web.UI.WebControls.Label LabelItemText;
			protected System.Web.UI.WebControls.Label LabelOrderNumber;
			protected System.Web.UI.WebControls.Label LabelPriceWithoutDPH;
			protected System.Web.UI.WebControls.Label LabelInvoiceHeaderPreview;
			protected System.Web.UI.WebControls.Label LabelErrorItemsNotAssigned;
			protected System.Web.UI.WebControls.Label LblAuthPers;
			protected System.Web.UI.WebControls.Label LblAuthPersError;
			protected ASPNetPortal.Components.WebControls.ValidationControl ValidationControlPriceWithoutDPH;
			protected DaySelector DaySelectorOfExposure;
			protected DaySelector DaySelectorOfTaxation;
			protected DaySelector DaySelectorCycleStart;
			protected System.Web.UI.WebControls.CheckBox CheckBoxPeriodicalInvoicing;
			protected System.Web.UI.WebControls.Button ButtonGoBack;
			protected System.Web.UI.WebControls.Button ButtonAddItem;
			protected System.Web.UI.WebControls.Button ButtonSaveInvoice;
			protected System.Web.UI.WebControls.Button ButtonGoToEdit;
			protected System.Web.UI.WebControls.Button ButtonEditInvoiceNumber;
			protected System.Web.UI.WebControls.Button ButtonEditItem;
			protected ASPNetPortal.Components.UserControls.LabelEdit TextBoxOrderNumber;
			protected System.Web.UI.WebControls.TextBox TextBoxPriceWithoutDPH;
			protected ASPNetPortal.Components.UserControls.LabelEdit TextBoxItemText;
			protected System.Web.UI.WebControls.TextBox TextBoxTextOfCycle;
			protected ASPNetPortal.Components.UserControls.LabelEdit TextBoxItemUnit;
			protected ASPNetPortal.Components.UserControls.LabelEdit TextBoxItemPrice;
			protected System.Web.UI.WebControls.TextBox TextBoxInvoiceNumber;
			protected System.Web.UI.WebControls.DropDownList DropDownListItemType;
			protected System.Web.UI.WebControls.DropDownList DropDownListItemDPH;
			protected System.Web.UI.WebControls.DropDownList DropDownListCurrency;
			protected System.Web.UI.WebControls.DropDownList DropDownListDemander;
			protected System.Web.UI.WebControls.DropDownList DropDownListInvoiceCycle;
			protected System.Web.UI.WebControls.DropDownList DropDownListItemUnitType;
			protected System.Web.UI.WebControls.DropDownList DropDownListContactPerson;
			protected System.Web.UI.WebControls.DropDownList DropDownListProjects;
			protected System.Web.UI.WebControls.DropDownList DropDownListInvoiceItemTypes;
			protected System.Web.UI.WebControls.DropDownList DropDownListInvoiceType;
			protected System.Web.UI.WebControls.DropDownList DropDownListGroups;
			protected System.Web.UI.WebControls.DropDownList DropDownListAuthorizedPerson;
			protected SuperListingControl SuperListingControlItems;
			protected System.Web.UI.WebControls.Panel PanelInvoiceCycle;
			protected System.Web.UI.WebControls.Panel PanelInvoiceNumber;
			protected System.Web.UI.WebControls.Panel PanelInvoiceStateSettings;
			protected System.Web.UI.WebControls.Panel PanelAddItem;
			protected System.Web.UI.WebControls.Panel FunctionPanel;
			protected ASPNetPortal.FirmsNavigation Navigation;
			protected System.Web.UI.WebControls.CheckBox CheckBoxIsPeriodicalInvoiceActive;
			protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonEditInvoiceItem;
			protected System.Web.UI.WebControls.RadioButtonList RBListState;
			protected System.Web.UI.WebControls.Button ButtonEditInvoiceState;
      #endregion

      #region Class local properties

      private IProject m_selectedProject = null;
      private int m_IdProject;
      /// <summary>
      /// Caches the project fetched for the selected list value and refetches only when the
      /// selected id differs from the cached one. It reads DropDownListProjects.SelectedItem
      /// directly, so callers need a selected project, which is why DoPreview tests SelectedItem
      /// first.
      /// </summary>
      public IProject SelectedProject
      {
        get
        {
          if(m_selectedProject != null
            && m_IdProject == Convert.ToInt32(DropDownListProjects.SelectedItem.Value))
          {
            return m_selectedProject;
          }
          else
          {
            m_IdProject = Convert.ToInt32(DropDownListProjects.SelectedItem.Value);
            
            m_selectedProject = ProjectsServices.GetProjectById(m_IdProject);

            return m_selectedProject;
          }
        }
      }
      
      /// <summary>
      /// Kept in ViewState so the save preview survives postbacks; a missing or unparsable value is
      /// first stored as false. The first save click sets it and ButtonGoToEdit clears it.
      /// </summary>
      private bool IsSavePreviewUsed
      {
        get
        {
          if(!ASPNetPortal.Functions.IsConvertibleToBool(ViewState["IsSavePreviewUsed"]))
            ViewState["IsSavePreviewUsed"] = false;
          return Convert.ToBoolean(ViewState["IsSavePreviewUsed"]);
        }
        set
        {
          ViewState["IsSavePreviewUsed"] = value;
        }
      }
      
      /// <summary>
      /// Drives the save button's enabled state in OnPreRender: a firm without open projects cannot
      /// be saved, and otherwise saving needs at least one item row.
      /// </summary>
      private bool IsUnsaveable
      {
        get
        {
          if(AreProjectsAvailable)
            return DataSourceForInvoiceItems.Rows.Count == 0;
          else
            return true;
        }
      }
      
      /// <summary>
      /// Reads as true until FillDropDowns stores the real answer on the first load; ViewState then
      /// carries it through postbacks, when the list is not refilled.
      /// </summary>
      private bool AreProjectsAvailable
      {
        get
        {
          if(ViewState["AreProjectsAvailable"] == null)
            ViewState["AreProjectsAvailable"] = true;
          return (bool)ViewState["AreProjectsAvailable"];
        }
        set
        {
          ViewState["AreProjectsAvailable"] = value;
        }
      }

      /// <summary>
      /// The working item list, kept in ViewState under a key built from the ClientID so it
      /// survives postbacks; rows are added, edited and removed here and reach the service only on
      /// save. The first read builds the empty table with a PrimaryKey auto-incrementing from 1,
      /// which the listing and Rows.Find use to locate rows.
      /// </summary>
      private DataTable DataSourceForInvoiceItems
      {
        get
        {
          System.Data.DataTable dt = ViewState[this.ClientID+"_ItemDataSource"] as System.Data.DataTable;
          if (dt==null)
          {
            dt=new System.Data.DataTable("InvoiceItems");
            DataColumn dc1 = dt.Columns.Add("PrimaryKey", typeof (int));
            dc1.AutoIncrement=true;
            dc1.AutoIncrementSeed=1;

            dt.Columns.Add("ItemText");
            dt.Columns.Add("ItemType");
            // Numeric columns default to 0, so rows of type "1", which set none of them, still
            // hold numbers.
            dt.Columns.Add("ItemVAT",typeof(byte)).DefaultValue=0;
            dt.Columns.Add("ItemAmount",typeof(double)).DefaultValue=0;
            dt.Columns.Add("ItemUnit",typeof(double)).DefaultValue=0;
            // ItemTyp holds the unit type text of type "3" rows, while ItemType holds the item
            // kind "1", "2" or "3".
            dt.Columns.Add("ItemTyp").DefaultValue=string.Empty;;
            dt.Columns.Add("ItemSummary",typeof(double)).DefaultValue=0;
            dt.Columns.Add("ItemTypeID",typeof(int)).DefaultValue=0;
            dt.Columns.Add("ItemTypeName").DefaultValue=string.Empty;
            dt.Columns.Add("ItemGroupID",typeof(int)).DefaultValue=0;
            dt.Columns.Add("ItemGroupName").DefaultValue=string.Empty;

            dt.PrimaryKey=new DataColumn[]{dc1};
            // Stored through the setter so later reads in this request return this same table and
            // postbacks restore it from ViewState instead of building a new empty one.
            DataSourceForInvoiceItems=dt;
          }
          return dt;
        }
        set
        {
          ViewState[this.ClientID+"_ItemDataSource"]=value;
        }
      }

      #endregion
      
      #region Page events

      /// <summary>
      /// Items are imported and lists filled only on the first load, labels are attached on every
      /// request, and Bind runs last so the listing shows the current rows before any click handler
      /// changes them.
      /// </summary>
      private void Page_Load(object sender, System.EventArgs e)
      {
        if(IdHq == System.Guid.Empty)
        {
          GoBack();
        }
        else if(IsPreviewUsed)
        {
          if(!IsPostBack)
          {
            if(IvoicingTable.Rows.Count> 0)
            {
              DataSourceForInvoiceItems.Rows.Clear();
              
              // Collects the positions of the double columns of the working table; the same
              // positions are then read in each service row, so the service table's columns must
              // come in the same order for these indexes to hit the matching fields.
              System.Collections.ArrayList NumericColumns=new System.Collections.ArrayList();
              
              foreach(System.Data.DataColumn dc in DataSourceForInvoiceItems.Columns)
                if(dc.DataType==typeof(double))
                  NumericColumns.Add(DataSourceForInvoiceItems.Columns.IndexOf(dc));
              
              foreach(System.Data.DataRow dr in IvoicingItemsTable.Rows)
              {
                dr.BeginEdit();
                System.String strKey;
                System.String strF="";
                System.String strT="";
                foreach(int i in NumericColumns)
                {
                  strKey = Convert.ToString(dr[i]);
                  strT = strKey;
                  // Dots become commas before the check and the parse, so the result depends on
                  // the current culture's reading of a comma; a value that fails the check is
                  // stored as 0. Example: "12.5" becomes "12,5", which parses to 12.5 where the
                  // comma is the decimal separator.
                  strF = strT.Replace(".",",");
                  if(!(Dorledex.Components.Functions.IsConvertibleToDouble(strF)))
                  {
                    dr[i]=0;
                  }
                  else
                  {
                    dr[i]= Convert.ToDouble(strF);
                  }
                }
                dr.EndEdit();
                // AcceptChanges puts the service row in the Unchanged state, and ImportRow, which
                // matches values by column name, keeps that state in the working table's copy.
                dr.AcceptChanges();

                DataSourceForInvoiceItems.ImportRow(dr);
              }
              NumericColumns.Clear();
            }
            else
            {
              // An opened invoicing with no row for this firm is not shown; the user is sent to
              // the firm's invoicing list.
              ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(IdHq,ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.InvoicingABRA);
            }
          }
          
          // For a read-only invoicing the delete handler wired in InitializeComponent is removed,
          // so deletions in the listing no longer remove rows, and the row edit button is
          // disabled.
          if(!IsEditable)
          {
            SuperListingControlItems.ItemsDeleting-=new SuperListingControlItemsDeleteEventHandler(SuperListingControlItems_ItemsDeleting);
            ImageButtonEditInvoiceItem.Enabled = false;
          }
          
        }
        // In the mail view the BASE tag makes relative links in the page resolve against the
        // site's full URL.
        if(IsPreviewForMail)
          this.RegisterClientScriptBlock("Base",string.Format("<BASE href=\"{0}\">",Functions.GetCurrentFullURL));
        
        // Lists and stored values are loaded only on the first request; on postbacks the controls
        // keep them, and refilling would add duplicate cycle and unit entries through Items.Add.
        if(!IsPostBack)
        {
          CheckBoxPeriodicalInvoicing.Checked = IsPeriodical;
          ShowPeriodicalInvoicing(IsPeriodical);
        	
          // FillDropDowns must run before LoadData, which selects the stored project, cycle and
          // other values among the items it adds.
          FillDropDowns();
          LoadData(IvoicingTable);
        }
        
        TextBoxItemText.AttachedLabel=LabelItemText;
        TextBoxItemUnit.AttachedLabel=LabelItemUnit;
        // The price box is labelled with the unit price label unless the plain price label is
        // visible.
        SetTextBoxItemPriceAttachedLabel();
        TextBoxOrderNumber.AttachedLabel=LabelOrderNumber;
        ValidationControlPriceWithoutDPH.AttachedLabel = LabelPriceWithoutDPH;
        ValidationControlPriceWithoutDPH.TxtBox=TextBoxPriceWithoutDPH;
        DaySelectorOfExposure.AttachedLabel = LabelDateOfExposure;
        DaySelectorOfTaxation.AttachedLabel = LabelDateOfTaxation;
        DaySelectorCycleStart.AttachedLabel = LabelDateOfCycleStart;
        
        // Typing in the price or unit box calls the client RecalculatePrice, which the startup
        // scripts registered in OnPreRender also run on load.
        TextBoxItemPrice.TextBox1.Attributes["onkeyup"] = "RecalculatePrice();";
        TextBoxItemUnit.TextBox1.Attributes["onkeyup"] = "RecalculatePrice();";
        
        Bind();
      }

      /// <summary>
      /// The second assignment replaces the first, so the plain price label wins whenever it is
      /// visible.
      /// </summary>
      protected void SetTextBoxItemPriceAttachedLabel()
      {
        TextBoxItemPrice.AttachedLabel=LabelItemUnitPrice;
        if(LabelItemPrice.Visible)
          TextBoxItemPrice.AttachedLabel=LabelItemPrice;
      }
      
      /// <summary>
      /// Each list except the projects one is filled only when its control exists.
      /// </summary>
      protected void FillDropDowns()
      {
        IProject[] projects = ProjectsServices.GetAllOpenProjectsForFirm(IdHq);

        // With no open project the list stays empty and AreProjectsAvailable is false, which makes
        // IsUnsaveable true and stops the save click at its no-projects message.
        if(projects.Length > 0)
        {
          DropDownListProjects.DataSource = projects;
          DropDownListProjects.DataTextField = "Name";
          DropDownListProjects.DataValueField = "IdProject";
          DropDownListProjects.DataBind();
          // Clears any inline style the markup gives the list once it has projects.
          DropDownListProjects.Attributes["style"] = string.Empty;
          AreProjectsAvailable = true;
        }
        else
        {
          AreProjectsAvailable = false;
        }
        
        if(DropDownListInvoiceItemTypes != null)
        {
          DropDownListInvoiceItemTypes.DataSource=InvoiceServices.GetInvoiceItemTypes();
          DropDownListInvoiceItemTypes.DataTextField="TypeName";
          DropDownListInvoiceItemTypes.DataValueField="Id_InvoiceItemType";
          DropDownListInvoiceItemTypes.DataBind();
        }
        
        if(DropDownListGroups != null)
        {
          DropDownListGroups.DataSource=InvoiceServices.GetAllGroups();
          DropDownListGroups.DataTextField="PGName";
          DropDownListGroups.DataValueField="PGId";
          DropDownListGroups.DataBind();
          
          // Preselects the group whose text is BSG when there is one; otherwise the list's first
          // entry stays shown.
          ListItem bsgItem = DropDownListGroups.Items.FindByText("BSG");
          if(bsgItem != null)
          {
            Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListGroups, bsgItem.Value.ToString());
          }
        }
        
        if(DropDownListAuthorizedPerson != null)
        {
          DropDownListAuthorizedPerson.DataSource=InvoiceServices.GetAllGroups();
          DropDownListAuthorizedPerson.DataTextField="PGName";
          DropDownListAuthorizedPerson.DataValueField="PGId";
          DropDownListAuthorizedPerson.DataBind();
          // Inserted after DataBind, which would otherwise clear it; its value is empty, unlike
          // the numeric ids of the bound entries.
          DropDownListAuthorizedPerson.Items.Insert(0,new ListItem(_["DEFAULT_DROPDOWNLIST_TEXT_V7"], ""));
        }
        
        if(DropDownListInvoiceCycle !=null)
        {
          // Only the values are stored as the cycle number, and LoadData matches a stored cycle by
          // value.
          DropDownListInvoiceCycle.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListInvoiceCycle_Text1"],"1"));
          DropDownListInvoiceCycle.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListInvoiceCycle_Text2"],"2"));
          DropDownListInvoiceCycle.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListInvoiceCycle_Text3"],"3"));
          DropDownListInvoiceCycle.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListInvoiceCycle_Text4"],"4"));
          DropDownListInvoiceCycle.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListInvoiceCycle_Text5"],"5"));
          DropDownListInvoiceCycle.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListInvoiceCycle_Text6"],"6"));
        }
        
        if(DropDownListItemUnitType != null)
        {
          // The localized text serves as both text and value, so ItemTyp stores the text in the
          // current language, and editing a row reselects its unit only when that same text is in
          // the list.
          DropDownListItemUnitType.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListItemUnitType_Text1"],_["ACCOUNTING_CreateInvoice_DropDownListItemUnitType_Text1"]));
          DropDownListItemUnitType.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListItemUnitType_Text2"],_["ACCOUNTING_CreateInvoice_DropDownListItemUnitType_Text2"]));
          DropDownListItemUnitType.Items.Add(new ListItem(_["ACCOUNTING_CreateInvoice_DropDownListItemUnitType_Text3"],_["ACCOUNTING_CreateInvoice_DropDownListItemUnitType_Text3"]));
        }
      }

      /// <summary>
      /// Runs after all event handlers, so it sees the final flags, including an IsSavePreviewUsed
      /// that a save click has just set, and derives visibility and enabled states from them.
      /// </summary>
      protected override void OnPreRender(System.EventArgs e)
      {
        // Example: a firm with projects and two item rows enables save; no rows or no projects
        // disable it.
        ButtonSaveInvoice.Enabled= !IsUnsaveable;
        
        LabelHq.ContactToShow = Hq;
        
        // An opened invoicing outside the save preview is locked when it is not editable; in every
        // other case the form is locked only while the save preview is on.
        if(IsPreviewUsed & !IsSavePreviewUsed)
        {
          DoPreview(!IsEditable);
          ButtonGoToEdit.Visible = false;
          ButtonSaveInvoice.Visible = IsEditable;
          if(!IsPreviewForMail & !IsInvoicingNumberView)
          {
            PanelInvoiceNumber.Visible = true;
            TextBoxInvoiceNumber.Enabled = false;
            // Hides the number box when the page's runtime type name contains "detail", ignoring
            // case.
            if(GetType().ToString().ToLower().IndexOf("detail") >= 0)
              TextBoxInvoiceNumber.Visible = false; 
            ButtonEditInvoiceNumber.Visible = false; 
          }
        }
        else
        {
          DoPreview(IsSavePreviewUsed);
        }

        ButtonGoBack.Visible = !IsPreviewForMail;
        
        if(IsPreviewForMail)
        {
         	// Invoice type "0" gets the number link and any other type the internal link, which
         	// adds Internal=true. Both append with &, which relies on the current URL already
         	// having a query, as the mail URL built in SendMail does.
         	if(DropDownListInvoiceType.SelectedItem.Value.Equals("0"))
          {
            HyperlinkGoToEditInvoiceNumber.NavigateUrl = Request.Url + "&InvoiceNumber=true";
            HyperlinkGoToEditInvoiceNumber.Visible = true;
          }
          else
          {
            HyperlinkGoToEditInvoiceNumberInternal.NavigateUrl = Request.Url + "&InvoiceNumber=true&Internal=true";
            HyperlinkGoToEditInvoiceNumberInternal.Visible = true;
          }
        }
        
        if(IsInvoicingNumberView)
          PanelInvoiceNumber.Visible = true;
        
        // Items can be added only in the plain create or edit form. Example: a new invoicing in
        // the save preview has IsSavePreviewUsed true, so the panel hides; outside the preview it
        // shows.
        PanelAddItem.Visible = !(IsInvoicingNumberView || IsPreviewForMail || IsSavePreviewUsed || (IsPreviewUsed && !IsEditable));
          
        if(!IsSavePreviewUsed)
        {
          // The same button serves both save steps, so its text and CSS class and the header label
          // switch with the save preview.
          ButtonSaveInvoice.Text=_["ACCOUNTING_CreateInvoice_ButtonSaveInvoice_Text2"];
          ButtonSaveInvoice.CssClass="basic";
          LabelInvoiceHeaderPreview.Visible=false;
          LabelInvoiceHeader.Visible=true;
        }
        else
        {
          ButtonSaveInvoice.Text=_["ACCOUNTING_CreateInvoice_ButtonSaveInvoice_Text1"];
          ButtonSaveInvoice.CssClass="save";
          LabelInvoiceHeaderPreview.Visible=true;
          LabelInvoiceHeader.Visible=false;
        }
          
        // Item rows may change in handlers that run after Page_Load's Bind, so the listing and the
        // no-items label are set again from the current count.
        if(DataSourceForInvoiceItems.Rows.Count>0)
        {
          SuperListingControlItems.Visible=true;
          LabelErrorItemsNotAssigned.Visible = false;
        }
        else
        {
          LabelErrorItemsNotAssigned.Visible = true;
          SuperListingControlItems.Visible=false;
        }
        
        base.OnPreRender (e);
        
        // For an opened editable invoicing the periodical switch, contact person and project are
        // locked; the update call made on save takes none of them.
        if(IsEditable)
        {
          CheckBoxPeriodicalInvoicing.Enabled = false;
          DropDownListContactPerson.Enabled=false;
          DropDownListProjects.Enabled=false;
        }
        
        // With a row of type "1" the total is typed by hand and validated; without one the total
        // box is read-only and only computed on the client.
        if(ItemsContainsTextItemType()) 
        {
          if(!IsPreviewForMail || !IsSavePreviewUsed || (!IsPreviewUsed && IsEditable))
          {
            TextBoxPriceWithoutDPH.ReadOnly=false;
            TextBoxPriceWithoutDPH.Attributes["onchange"]="TextBoxPriceWithoutDPH_OnChnage();";
            ValidationControlPriceWithoutDPH.Enabled=true;
            
            string TextBoxPriceWithoutDPH_OnChnage_Script = @"
            <SCRIPT Language=""JavaScript"">
              window.attachEvent('onload',TextBoxPriceWithoutDPH_OnChnage);
            </SCRIPT>  
            ";
            // The onchange handler also runs on load, but only on the first request of an editable
            // invoicing.
            if(!Page.IsPostBack && IsEditable)
              Page.RegisterStartupScript("TextBoxPriceWithoutDPH_OnChnage", TextBoxPriceWithoutDPH_OnChnage_Script);
          
            string recalculatePriceOptions=@"
          <SCRIPT Language=""JavaScript"">
            window.attachEvent('onload',RecalculatePrice);
            var ItemsContainsTextItemType = true;
          </SCRIPT>  
          ";
            Page.RegisterStartupScript("RecalculatePriceOptions",recalculatePriceOptions);
          }
        }
        else
        {
          ValidationControlPriceWithoutDPH.Enabled=false;
          TextBoxPriceWithoutDPH.ReadOnly=true;
          // The hidden base price is reset to 0 when there is no hand-typed total.
          HiddenBasePrice.Value="0";
          if((!IsPreviewUsed && IsEditable) || (!IsSavePreviewUsed || !IsPreviewForMail))
          {
            string recalculatePriceOptions=@"
          <SCRIPT Language=""JavaScript"">
            window.attachEvent('onload',RecalculatePrice);
            var ItemsContainsTextItemType = false;
          </SCRIPT>  
          ";
            Page.RegisterClientScriptBlock("AttachRecalculatePrice",recalculatePriceOptions);
          }
        }
        // RegisterEditedItemPrice registers only once per request, so when the edit-row click has
        // already registered a row's price this call does nothing; otherwise the client gets 0.
        RegisterEditedItemPrice("0");
        
        // An internal invoice shows the state panel in place of the number panel.
        if(IsInternal)
        {
          PanelInvoiceNumber.Visible = !IsInternal;
          PanelInvoiceStateSettings.Visible = IsInternal; 
        }
        
        // Texts are set on every render; the fixed indexes require the invoice type, item type and
        // state lists to hold at least two, three and three items from the markup.
        Languages();
      }
      
      private void Languages()
      {
        
         LabelInvoiceHeader.Text = _["ACCOUNTING_CreateInvoice_LabelInvoiceHeader_Text"];
         LabelInvoiceHeaderPreview.Text = _["ACCOUNTING_CreateInvoice_LabelInvoiceHeaderPreview_Text"];
         ButtonGoToEdit.Text = _["ACCOUNTING_CreateInvoice_ButtonGoToEdit_Text"];
         ButtonGoBack.Text = _["ACCOUNTING_CreateInvoice_ButtonGoBack_Text"];
         LabelDateOfExposure.Text = _["ACCOUNTING_CreateInvoice_LabelDateOfExposure_Text"];
         LabelOrderNumber.Text = _["ACCOUNTING_CreateInvoice_LabelOrderNumber_Text"];
         LabelDateOfTaxation.Text = _["ACCOUNTING_CreateInvoice_LabelDateOfTaxation_Text"];
         DropDownListInvoiceType.Items[0].Text = _["ACCOUNTING_CreateInvoice_DropDownListInvoiceType_Text1"];
         DropDownListInvoiceType.Items[1].Text = _["ACCOUNTING_CreateInvoice_DropDownListInvoiceType_Text2"];
         if(LblAuthPers != null) LblAuthPers.Text = _["ACCOUNTING_CreateInvoice_LblAuthPers_Text"];
         if(LblAuthPersError != null) LblAuthPersError.Text = _["ACCOUNTING_CreateInvoice_LblAuthPersError_Text"];
         HyperlinkFirmICO.ToolTip = _["ACCOUNTING_CreateInvoice_HyperlinkFirmICO_Tooltip"];
         LabelDateOfCycleStart.Text = _["ACCOUNTING_CreateInvoice_LabelDateOfCycleStart_Text"];
         ButtonAddItem.Text = _["ACCOUNTING_CreateInvoice_ButtonAddItem_Text"];
         ButtonEditItem.Text = _["ACCOUNTING_CreateInvoice_ButtonEditItem_Text"];
         DropDownListItemType.Items[0].Text = _["ACCOUNTING_CreateInvoice_DropDownListItemType_Text1"];
         DropDownListItemType.Items[1].Text = _["ACCOUNTING_CreateInvoice_DropDownListItemType_Text2"];
         DropDownListItemType.Items[2].Text = _["ACCOUNTING_CreateInvoice_DropDownListItemType_Text3"];
         LabelItemText.Text = _["ACCOUNTING_CreateInvoice_LabelItemText_Text"];
         LabelItemUnit.Text = _["ACCOUNTING_CreateInvoice_LabelItemUnit_Text"];
         LabelItemPrice.Text = _["ACCOUNTING_CreateInvoice_LabelItemPrice_Text"]; 
         LabelItemUnitPrice.Text = _["ACCOUNTING_CreateInvoice_LabelItemUnitPrice_Text"];
         LabelErrorItemsNotAssigned.Text = _["ACCOUNTING_CreateInvoice_LabelErrorItemsNotAssigned_Text"];
         LabelPriceWithoutDPH.Text = _["ACCOUNTING_CreateInvoice_LabelPriceWithoutDPH_Text"];
         ButtonEditInvoiceNumber.Text = _["ACCOUNTING_CreateInvoice_ButtonEditInvoiceNumber_Text"];
         RBListState.Items[0].Text = _["ACCOUNTING_CreateInvoice_RBListState_Text1"];
         RBListState.Items[1].Text = _["ACCOUNTING_CreateInvoice_RBListState_Text2"];
         RBListState.Items[2].Text = _["ACCOUNTING_CreateInvoice_RBListState_Text3"];
         ButtonEditInvoiceState.Text = _["ACCOUNTING_CreateInvoice_ButtonEditInvoiceState_Text"];
         HyperlinkGoToEditInvoiceNumber.Text = _["ACCOUNTING_CreateInvoice_HyperlinkGoToEditInvoiceNumber_Text"];
         HyperlinkGoToEditInvoiceNumberInternal.Text = _["ACCOUNTING_CreateInvoice_HyperlinkGoToEditInvoiceNumberInternal_Text"];
         LabelErrorMailSendMessage.Text = _["ACCOUNTING_CreateInvoice_LabelErrorMailSendMessage_Text"];
      }
      
      
      /// <summary>
      /// The parameter, not the property of the same name, decides the lock: true disables the
      /// preview panel and date selectors and shows the button back to editing.
      /// </summary>
      private void DoPreview(bool isSavePreviewUsed)
      {
        PanelPreview.Enabled=!isSavePreviewUsed;
        // In an opened or number view the listing stays enabled, except in the mail view, where it
        // follows the lock.
        if(IsPreviewUsed || IsInvoicingNumberView)
        {
          if(!IsPreviewForMail)
            SuperListingControlItems.Enabled=true;
          else
            SuperListingControlItems.Enabled=!isSavePreviewUsed;
        }
        else
        {
          SuperListingControlItems.Enabled=!isSavePreviewUsed;
        }
        DaySelectorCycleStart.Enabled=!isSavePreviewUsed;
        DaySelectorOfExposure.Enabled=!isSavePreviewUsed;
        DaySelectorOfTaxation.Enabled=!isSavePreviewUsed;
        ButtonGoToEdit.Visible=isSavePreviewUsed;

        // SelectedItem is tested before SelectedProject, whose getter needs a selected project to
        // read its value.
        if(DropDownListProjects.SelectedItem != null && SelectedProject != null)
        {
          orderID=SelectedProject.OrderID.ToString();
        }
      }
      
      /// <summary>
      /// Called only after a non-periodical save, once the invoicing and its items are stored.
      /// Invoice type "1" goes to the selected project's BusinessmanEmail with its own subject;
      /// other types go to the configured InvoicingMailRecipient with a subject holding the
      /// exposure date, firm name and project id.
      /// </summary>
      private void SendMail()
      {
          string mailSubject = DaySelectorOfExposure.SelectedDate.GetDateTime.ToShortDateString() + ": " + _["ACCOUNTING_CreateInvoice_Text1"] + " - " + Hq.Name + " (" + _["ACCOUNTING_CreateInvoice_Text2"] + " " + DropDownListProjects.SelectedItem.Value + ")";
          string strEmail=System.Configuration.ConfigurationSettings.AppSettings["InvoicingMailRecipient"];
          if(DropDownListInvoiceType.SelectedItem.Value.Equals("1"))
          {
            strEmail = SelectedProject.BusinessmanEmail;
            mailSubject = DaySelectorOfExposure.SelectedDate.GetDateTime.ToShortDateString() + ": " + _["ACCOUNTING_CreateInvoice_Text3"] + " - " + Hq.Name;
          }

          // The link points to the email detail page with the invoicing id, Mail=true, which is
          // the parameter this class reads as the mail flag, and
          // DoNotCheckBrowserForCurrentURL=true.
          string url=Functions.GetCurrentFullURL + "/DesktopModules/ABRA/InvoiceDetailForEmail.aspx" + Dorledex.Components.Functions.AppendQueryStringParam(IdInvoicingParamName,IdInvoicing.ToString());
          url+="&Mail=true";
          url+="&DoNotCheckBrowserForCurrentURL=true";

          ASPNetPortal.Components.Mail msg = new ASPNetPortal.Components.Mail
            (mailSubject, strEmail, System.Configuration.ConfigurationSettings.AppSettings["InvoicingMailSender"], url, (System.Text.Encoding)null);
          // A failed send throws, with the mail error as inner exception, after the invoicing is
          // already stored, so the save handler's redirect does not happen.
          if(!msg.SendMail())
            throw new Exception("Mail for created invoice couldn't be send, but invoice is successfully stored.",msg.OccuredError);
      }

      #endregion

    #region Class methods
    
      /// <summary>
      /// Runs on every load and after item changes; binding the working table again shows added or
      /// edited rows at once. A read-only invoicing allows no row selection.
      /// </summary>
      private void Bind()
      {
        if(IsInvoicingNumberView || IsPreviewUsed)
        {
          if(!IsEditable)
            SuperListingControlItems.MaximumOfSelectedItems=0;
        }
        
        if(IsPreviewForMail)
          SuperListingControlItems.ShowSearchingCapability=false;
        else
          SuperListingControlItems.ShowSearchingCapability=true;
          
        
        if(DataSourceForInvoiceItems.Rows.Count>0)
        {
          SuperListingControlItems.Visible=true;
          SuperListingControlItems.DataSource=DataSourceForInvoiceItems;
          SuperListingControlItems.DataBind();
          LabelErrorItemsNotAssigned.Visible = false;
        }
        else
        {
          LabelErrorItemsNotAssigned.Visible = true;
          SuperListingControlItems.Visible=false;
        }
      }
      
      /// <summary>
      /// A non-numeric price becomes "0"; the first call in a request registers the client variable
      /// EditedItemPrice, passed through DoCorrectDecimal, and later calls are ignored. Example:
      /// editing a type "3" row registers that row's ItemSummary, and OnPreRender's later call with
      /// "0" changes nothing.
      /// </summary>
      private void RegisterEditedItemPrice(string price)
      {
        if(!Dorledex.Components.Functions.IsConvertibleToDouble(price))
          price = "0";
        if(!IsClientScriptBlockRegistered("EditedItemPrice"))
        {
          string registerEditedItemPriceFunction=@"
          <SCRIPT Language=""JavaScript"">
            var EditedItemPrice = DoCorrectDecimal('{0}');
          </SCRIPT>";
          RegisterClientScriptBlock("EditedItemPrice",String.Format(registerEditedItemPriceFunction,price));
        }
      }
      /// <summary>
      /// Fills the firm details, the demander and contact person lists and, for an opened
      /// invoicing, the stored values of its first row. The dates default to now and are replaced
      /// by stored dates only when those convert.
      /// </summary>
      private void LoadData(System.Data.DataTable invoicingTable)
      {
        DaySelectorOfExposure.SelectedDateNullableDateTimeContacts = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(DateTime.Now);
        // The cycle start also defaults to now, so a new periodical invoicing starts today unless
        // changed.
        DaySelectorCycleStart.SelectedDateNullableDateTimeContacts = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(DateTime.Now);
        DaySelectorOfTaxation.SelectedDateNullableDateTimeContacts = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(DateTime.Now);
        HyperlinkFirmICO.Text=Hq.ICO;
        // The markup's NavigateUrl is a format string that receives the firm's ICO, as the email
        // link receives the address below.
        HyperlinkFirmICO.NavigateUrl=string.Format(HyperlinkFirmICO.NavigateUrl,Hq.ICO);
        LabelFirmDIC.Text=Hq.DIC;
        if(Hq.Phone != null)
          LabelFirmPhone.Text = Hq.Phone.Number;
        if(Hq.Fax != null)
          LabelFirmFax.Text = Hq.Fax.Number;
        if(Hq.Email!=null)
        {
          HyperlinkFirmEmail.Text=Hq.Email.Address;
          HyperlinkFirmEmail.NavigateUrl=string.Format(HyperlinkFirmEmail.NavigateUrl,Hq.Email.Address);
        }
        if(Hq.ResidencyAddress != null)
        {
          LabelFirmAddressZIP.Text=Hq.ResidencyAddress.ZIPCode;
          LabelFirmAddressCity.Text=Hq.ResidencyAddress.City;
          LabelFirmAddressCountry.Text=Hq.ResidencyAddress.Country;
          LabelFirmAddressStreet.Text=Hq.ResidencyAddress.Street;
        }
        
        AdminDB db = new AdminDB();
        
        DropDownListDemander.DataSource=db.GetUsers();
        DropDownListDemander.DataTextField="Name";
        DropDownListDemander.DataValueField="UserId";
        DropDownListDemander.DataBind();
        // The logged-on user is preselected as demander when the list holds them; an opened
        // invoicing's CxUserId overrides this below.
        ListItem item = DropDownListDemander.Items.FindByValue(PortalSecurity.UserId.ToString());
        if(item != null)
          item.Selected = true;
        
        if(Hq.Persons!=null && Hq.Persons.Length > 0)
        {
          DropDownListContactPerson.DataSource=Hq.Persons;
          DropDownListContactPerson.DataTextField="Name";
          // Each person's value comes from its property named by IdHqParamName (Id_Contact), so
          // SaveActivity and the save handler can parse it as a Guid.
          DropDownListContactPerson.DataValueField=IdHqParamName;
          DropDownListContactPerson.DataBind();
          DropDownListContactPerson.Attributes["style"]=string.Empty;
        }
        // The placeholder's value is empty, which fails the Guid check on save and leaves the
        // contact person unset.
        DropDownListContactPerson.Items.Insert(0, new ListItem(_["DEFAULT_DROPDOWNLIST_TEXT_V3"],String.Empty));
        if(invoicingTable !=null)
        {
          DataRow dr=invoicingTable.Rows[0];

          if(Dorledex.Components.Functions.IsConvertibleToDateTime(dr["DateFrom"]))
            DaySelectorOfExposure.SelectedDateNullableDateTimeContacts = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(Convert.ToDateTime(dr["DateFrom"]));
          if(Dorledex.Components.Functions.IsConvertibleToDateTime(dr["DateTo"]))
            DaySelectorOfTaxation.SelectedDateNullableDateTimeContacts = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(Convert.ToDateTime(dr["DateTo"]));
      
          Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListProjects,Convert.ToString(dr["ProjectId"]));

          ListItem liCxContactPersonId=DropDownListContactPerson.Items.FindByValue(Convert.ToString(dr["CxContactPersonId"]));
          if(liCxContactPersonId!=null)
            liCxContactPersonId.Selected=true;

          ListItem liDemander=DropDownListDemander.Items.FindByValue(Convert.ToString(dr["CxUserId"]));
          if(liDemander!=null)
            DropDownListDemander.SelectedIndex=DropDownListDemander.Items.IndexOf(liDemander);
        
          // The cycle, active flag, cycle text and start date are loaded only for a periodical
          // invoicing.
          CheckBoxPeriodicalInvoicing.Checked=Convert.ToBoolean(dr["Active"]);
          
          if(CheckBoxPeriodicalInvoicing.Checked)
          {
            ListItem liCycle=DropDownListInvoiceCycle.Items.FindByValue(Convert.ToString(dr["Cycle"]));
            if(liCycle!=null)
              liCycle.Selected=true;

            CheckBoxIsPeriodicalInvoiceActive.Checked=Convert.ToBoolean(dr["IsPeriodicalInvoicingActive"]);
            
            TextBoxTextOfCycle.Text=Convert.ToString(dr["Text"]);
            if(Dorledex.Components.Functions.IsConvertibleToDateTime(dr["DateOfSending"]))
              DaySelectorCycleStart.SelectedDateNullableDateTimeContacts = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(Convert.ToDateTime(dr["DateOfSending"]));
          }
          ShowPeriodicalInvoicing(CheckBoxPeriodicalInvoicing.Checked);
        
          TextBoxOrderNumber.Text=Convert.ToString(dr["NumberOfOrder"]);
        
          // An empty price becomes "0"; a read-only view gets grouping and two decimals, while an
          // editable one keeps plain ToString so the text can be parsed again. Example under
          // en-US: 12345.5 shows as 12,345.50 read-only and as 12345.5 when editable.
          string priceFloat=Convert.ToString(dr["TotalPrice"]);
          if(ASPNetPortal.Functions.IsEmptyString(priceFloat))
            priceFloat="0";
          else if(Dorledex.Components.Functions.IsConvertibleToDouble(priceFloat))
            if(!IsEditable)
              priceFloat=Convert.ToDouble(priceFloat).ToString("N");
            else
              priceFloat=Convert.ToDouble(priceFloat).ToString();
          TextBoxPriceWithoutDPH.Text=priceFloat;
        
          ListItem liCurrency=DropDownListCurrency.Items.FindByValue(Convert.ToString(dr["Currency"]));
          if(liCurrency !=null)
            liCurrency.Selected=true;

          TextBoxInvoiceNumber.Text = Convert.ToString(dr["IDFromAbra"]);
          
          // An empty StatusID leaves the state list's markup default selected.
          string stateID = Convert.ToString(dr["StatusID"]);
          if(!ASPNetPortal.Functions.IsEmptyString(stateID))
            RBListState.SelectedValue = stateID;
          
          Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListInvoiceType,Convert.ToString(dr["InvoiceTypeID"]));
          Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListAuthorizedPerson,Convert.ToString(dr["AuthorizedPersonID"]));
        }
      }
      
      /// <summary>
      /// Clears the item form; price, unit and final price restart at 0.
      /// </summary>
      private void ResetItemForm()
      {
        TextBoxItemText.Text=string.Empty;
        TextBoxItemPrice.Text="0";
        TextBoxItemUnit.Text="0";
        LabelItemFinalPrice.Text="0";
      }
      
      private void FocusItemTextField()
      {
        // The JavaScript braces are doubled because the text passes through String.Format, which
        // inserts the item text box's client id.
        string FocusItemTextFieldScript=@"
      <SCRIPT Language=""JavaScript"">
        function ItemTextFieldFocus()
        {{
          document.forms[0].elements['{0}'].focus();
        }}
        window.attachEvent('onload',ItemTextFieldFocus);      
      </SCRIPT>
      ";
        Page.RegisterStartupScript("ItemTextFocus",String.Format(FocusItemTextFieldScript,TextBoxItemText.TextBox1.ClientID));
      }
      
      /// <summary>
      /// Declared with new, so calls made through this type reach this method rather than a base
      /// member of the same name.
      /// </summary>
      new private void ShowPeriodicalInvoicing(bool isVisible)
      {
        PanelInvoiceCycle.Visible=isVisible;
      }
      
      /// <summary>
      /// Formats a double with grouping and two decimals; any value that is not a boxed double,
      /// such as DBNull, makes the cast throw and gives an empty string. Example under en-US:
      /// 1234.5 gives 1,234.50.
      /// </summary>
      protected string ReturnDouble(Object item)
      {
        string price = string.Empty;
        
        try
        {
          price=((System.Double)item).ToString("N");
        }
        catch{}

        return price;
      }
      /// <summary>
      /// Returns true at the first row whose ItemType is "1"; an empty table gives false.
      /// </summary>
      private bool ItemsContainsTextItemType()
      {
        foreach(DataRow row in DataSourceForInvoiceItems.Rows)
        {
          string itemType = Convert.ToString(row["ItemType"]);
          if(itemType.Equals("1")) //This is the primary key of invoice items type "Text"
            return true;
        }
        return false;
      }
      
      /// <summary>
      /// Creates the event recorded for a new invoicing with the configured activity type, the
      /// demander as user and the firm as target, then links the chosen contact person. Integrity
      /// errors from NormalizeAndCheckIntegrity are thrown as ItemIntegrityErrorException, so the
      /// save handler adds no invoicing.
      /// </summary>
      private IEvent SaveActivity()
      {
        IEvent activity=null;

        if(!ActivityTypes.ItemWithPrimaryKeyExists(relatedActivityId))
          throw new Exception("Selected activity type doesn't exist.");

        IActivityType relatedActivityType = ActivityTypes.GetItemByPrimaryKey(relatedActivityId);

        int activityTypeId=relatedActivityType.PrimaryKey;
        string InsertText = Hq.Name + "{0}";
        string projectname = DropDownListProjects.SelectedItem.Text;
        string emptyString = "";

        bool includeEmptyString = true;
        string projectName = (string) ASPNetPortal.Functions.Nz(projectname, emptyString, includeEmptyString, _["ACCOUNTING_CreateInvoice_Text4"]);

        // Example: with firm name "Firm", a project name "Site" and order number "42" the title is
        // "Firm - Site(42)"; an empty project name and no order give just "Firm".
        if (projectName != string.Empty)
          InsertText = string.Format(InsertText," - "+projectName);
        else
          InsertText = string.Format(InsertText,"");
        
        if(TextBoxOrderNumber.Text!=string.Empty)
          InsertText += "(" + TextBoxOrderNumber.Text + ")";
        
        Ixleria.Torlafen.Activities.Shared.NullableDateTime startDateTime=new Ixleria.Torlafen.Activities.Shared.NullableDateTime(DateTime.Now);
          
        Ixleria.Torlafen.Activities.Shared.NullableDateTime endDateTime=new Ixleria.Torlafen.Activities.Shared.NullableDateTime("");

        bool forFirm=false;
        Event.EventDisplayTypes type=Event.EventDisplayTypes.VIPEvent;
        // The event always gets project -1, forFirm false and the VIP display type, whatever
        // project is chosen.
        int project = -1;

        NullableGuid activityTo = NullableGuid.Null;
        IEvent iEvent = null;
        
        System.Collections.ArrayList countercheckErrors=new System.Collections.ArrayList();

        // The demander list's value is the user id that owns the event.
        int userIdTO = Convert.ToInt32(DropDownListDemander.SelectedItem.Value);
        if(Hq != null)
          activityTo=new NullableGuid(Hq.Id_Contact);
        
        activity= new Event(userIdTO, InsertText, string.Empty, string.Empty, activityTypeId, project, activityTo, NullableGuid.Null, startDateTime, endDateTime ,forFirm, type, string.Empty);
        // the data layer reads these as set: none for the request's event
        activity.IdSpecialization = Ixleria.Torlafen.Activities.Shared.NullableInt.Null;
        activity.IdEventResult = Ixleria.Torlafen.Activities.Shared.NullableInt.Null;
        activity.Id_DeliveryBill = Ixleria.Torlafen.Activities.Shared.NullableInt.Null;
        
        if(activity.NormalizeAndCheckIntegrity(out countercheckErrors))
          iEvent = EventServices.CreateEvent(activity);
        else
          throw new ItemIntegrityErrorException(countercheckErrors);
        
        // A contact person is linked only when the list value is a Guid; the empty placeholder is
        // skipped.
        if (DropDownListContactPerson.SelectedItem != null && ASPNetPortal.Functions.IsConvertibleToGuid(DropDownListContactPerson.SelectedItem.Value))
          ActivityServices.AddContactPersonToActivity(iEvent.PrimaryKey,new Guid(DropDownListContactPerson.SelectedItem.Value));

        // Returns the event built here, not the one returned by CreateEvent, whose key was used
        // for the contact link.
        return activity;
      }


      
    #endregion

    #region Class navigation static methods  
    
      /// <summary>
      /// Each Redirect writes the query names the constructor reads. Example: Redirect(id, true)
      /// adds Id_Contact with the firm id and IsPeriodical=True, which QueryFlag reads as true.
      /// </summary>
      public static void Redirect(System.Guid firmId, bool isPeriodical)
      {
        ASPNetPortal.Portal.Redirect(typeof(CreateInvoice), IdHqParamName, firmId.ToString(), IsPeriodicalOnCreateParamName, isPeriodical.ToString());
      }
      public static void Redirect(System.Guid firmId)
      {
      	ASPNetPortal.Portal.Redirect(typeof(CreateInvoice), IdHqParamName, firmId.ToString());
      }
      /// <summary>
      /// Opens an existing invoicing, which makes IsPreviewUsed true and, with no Mail or
      /// InvoiceNumber flag, the page editable.
      /// </summary>
      public static void Redirect(System.Guid firmId, int invoicingId)
      {
      	ASPNetPortal.Portal.Redirect(typeof(CreateInvoice), IdHqParamName, firmId.ToString(), IdInvoicingParamName, invoicingId.ToString());
      }
      
      /// <summary>
      /// Builds an absolute URL of the invoice detail page with the firm and invoicing ids, which
      /// the number and state mails put in their bodies.
      /// </summary>
      public static string GetRedirectURLToDetail(System.Guid firmId, int invoicingId)
      {
        return ASPNetPortal.Portal.GetRedirectURL(Functions.GetCurrentFullURL + "/DesktopModules/ABRA/InvoiceDetail.aspx", IdHqParamName, firmId.ToString(), IdInvoicingParamName, invoicingId.ToString());
      }
      public static void RedirectToDetail(System.Guid firmId, int invoicingId)
      {
        ASPNetPortal.Portal.Redirect("~/DesktopModules/ABRA/InvoiceDetail.aspx", IdHqParamName, firmId.ToString(), IdInvoicingParamName, invoicingId.ToString());
      }
    
    #endregion
    
    #region Control events
    
      private void ButtonGoBack_Click(object source, System.EventArgs e)
      {
        ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(IdHq,ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.InvoicingABRA);
      }

      /// <summary>
      /// Leaves the save preview, so OnPreRender unlocks the form again.
      /// </summary>
      private void ButtonGoToEdit_Click(object sender, System.EventArgs e)
      {
        IsSavePreviewUsed=false;
      }

      private void CheckBoxPeriodicalInvoicing_CheckedChanged(object source, System.EventArgs e)
      {
      	ShowPeriodicalInvoicing(CheckBoxPeriodicalInvoicing.Checked);
      }
      
      /// <summary>
      /// Builds one row from the item form: type "1" keeps only the text, type "2" stores the unit
      /// box as ItemSummary with the tax rate, and type "3" stores unit, price, unit type and tax
      /// rate with ItemSummary = unit × price. Example: unit 3 and price 12.5 give ItemSummary
      /// 37.5.
      /// </summary>
      private void ButtonAddItem_Click(object source, System.EventArgs e)
      {
        FocusItemTextField();
        string itemText=TextBoxItemText.Text.Trim();
        
        // Dots become commas before parsing, and a box that does not parse counts as 0.
        string itemPriceString=TextBoxItemPrice.Text.Trim().Replace(".",",");
        string itemUnitString=TextBoxItemUnit.Text.Trim().Replace(".",",");
        double itemPrice=0;
        double itemUnit=0;
        
        if(Dorledex.Components.Functions.IsConvertibleToDouble(itemPriceString))
          itemPrice=Convert.ToDouble(itemPriceString);
        if(Dorledex.Components.Functions.IsConvertibleToDouble(itemUnitString))
          itemUnit=Convert.ToDouble(itemUnitString);

        DataRow dr=DataSourceForInvoiceItems.NewRow();

        // Type "1" applies when neither radio button 2 nor 3 is checked.
        dr["ItemType"]="1";
        if(RadioButtonItemType2.Checked)
        {
          dr["ItemSummary"]=itemUnit;
          dr["ItemVAT"]=Convert.ToByte(DropDownListItemDPH.SelectedItem.Value);
          dr["ItemType"]="2";
        }
        else if(RadioButtonItemType3.Checked)
        {
          dr["ItemTyp"]=DropDownListItemUnitType.SelectedItem.Value;
          dr["ItemUnit"]=itemUnit;
          dr["ItemAmount"]=itemPrice;
          dr["ItemVAT"]=Convert.ToByte(DropDownListItemDPH.SelectedItem.Value);
          dr["ItemSummary"]=itemUnit*itemPrice;
          dr["ItemType"]="3";
        }
        
        dr["ItemText"]=itemText;
      	dr["ItemTypeName"]=DropDownListInvoiceItemTypes.SelectedItem.Text;
      	dr["ItemTypeID"]=DropDownListInvoiceItemTypes.SelectedItem.Value;
      	dr["ItemGroupName"]=DropDownListGroups.SelectedItem.Text;
      	dr["ItemGroupID"]=DropDownListGroups.SelectedItem.Value;
      
        // The new row gets the next PrimaryKey from the auto-increment and Bind shows it at once;
        // the form is then cleared for the next item.
        DataSourceForInvoiceItems.Rows.Add(dr);
       	Bind();
        ResetItemForm();
      }

      /// <summary>
      /// Removes each row whose primary key the listing reports; keys with no matching row are
      /// ignored. For a read-only invoicing Page_Load unhooks this handler.
      /// </summary>
      private void SuperListingControlItems_ItemsDeleting(object sender, SuperListingControlItemsDeleteEventArgs e)
      {
        foreach(int pk in (IEnumerable)e.PrimaryKeyValues)
        {
          DataRow dr=DataSourceForInvoiceItems.Rows.Find(pk);
          if(dr!=null)
          DataSourceForInvoiceItems.Rows.Remove(dr);
        }
      }
      
      /// <summary>
      /// Checks run in order: at least one item, at least one project, then a BusinessmanEmail on
      /// the selected project; the first that fails shows its message and nothing is saved. When
      /// all pass, the first click only turns on the save preview and the second click writes the
      /// invoicing.
      /// </summary>
      private void ButtonSaveInvoice_Click(object sender, System.EventArgs e)
      {
        if(DataSourceForInvoiceItems.Rows.Count==0)
        {
          Dorledex.Components.Functions.RegisterInformingFunction(this,_["ACCOUNTING_CreateInvoice_Text5"]);
        }
        else if(DropDownListProjects.Items.Count==0)
        {
          Dorledex.Components.Functions.RegisterInformingFunction(this,_["ACCOUNTING_CreateInvoice_Text6"]);
        }
        else if(ASPNetPortal.Functions.IsEmptyString(SelectedProject.BusinessmanEmail))
        {
          Dorledex.Components.Functions.RegisterInformingFunction(this,_["ACCOUNTING_CreateInvoice_BusinessmanEmailNotFound"]);
        }
        else
        {
          if(IsSavePreviewUsed)
          {
            int projectID = Convert.ToInt32(DropDownListProjects.SelectedItem.Value);
            int cycle=0;
            bool IsActive = CheckBoxIsPeriodicalInvoiceActive.Checked;
            
            // A non-periodical invoicing is saved with cycle 0 and as inactive, whatever the
            // hidden periodical fields hold.
            if(CheckBoxPeriodicalInvoicing.Checked)
              cycle=Convert.ToInt32(DropDownListInvoiceCycle.SelectedItem.Value);
            else
              IsActive = false;
            
            string cyclemessage=String.Empty;
            
            // A periodical invoicing with typed cycle text uses that text; otherwise the first
            // item's text is used. Example: a one-off invoice whose first item reads "Hosting"
            // stores "Hosting".
            if(CheckBoxPeriodicalInvoicing.Checked && !ASPNetPortal.Functions.IsEmptyString(TextBoxTextOfCycle.Text))
              cyclemessage=TextBoxTextOfCycle.Text.Trim();
            else if(DataSourceForInvoiceItems.Rows.Count>0)
              cyclemessage=Convert.ToString(DataSourceForInvoiceItems.Rows[0]["ItemText"]);

            int authorizedPersonID=0;
            int invoiceType=0;
            // Only invoice type "1" carries an authorized person and invoiceType 1; other types
            // send 0 for both.
            if(DropDownListInvoiceType.SelectedItem.Value.Equals("1"))
            {
              authorizedPersonID=Convert.ToInt32(DropDownListAuthorizedPerson.SelectedItem.Value);
              invoiceType=1;
            }
            
            // When not editable, as for a new invoicing, an activity is created first and the new
            // invoicing's id replaces IdInvoicing; an editable invoicing is updated in place.
            if(!IsEditable)
            {
              IEvent activity = SaveActivity();
              if(activity == null)
                return;

              System.Guid contactPersonGuid = System.Guid.Empty;

              // The contact person stays Guid.Empty unless the list holds a Guid value.
              if (ASPNetPortal.Functions.IsConvertibleToGuid(DropDownListContactPerson.SelectedItem.Value))
              {
                contactPersonGuid =  new System.Guid(DropDownListContactPerson.SelectedItem.Value);
              }

              IdInvoicing=TALTERIA.CRM.ABRA.Services.Invoicing.AddInvoicing(Convert.ToInt32(DropDownListDemander.SelectedItem.Value),
                projectID, DaySelectorOfExposure.SelectedDateNullableDateTimeContacts.GetDateTime,
                DaySelectorOfTaxation.SelectedDateNullableDateTimeContacts.GetDateTime, cycle,
                CheckBoxPeriodicalInvoicing.Checked, cyclemessage, TextBoxOrderNumber.Text.Trim(),
                TextBoxPriceWithoutDPH.Text.Trim(), DropDownListCurrency.SelectedItem.Value,
                IdHq, contactPersonGuid, DaySelectorCycleStart.SelectedDateNullableDateTimeContacts,IsActive,
                Convert.ToInt32(DropDownListInvoiceType.SelectedItem.Value),authorizedPersonID,invoiceType);
            }
            else
            {
              //Periodical invoicing data is updated also during update of non-periodical invoice.
              TALTERIA.CRM.ABRA.Services.Invoicing.UpdatePeriodicalInvoicing(
                IdInvoicing, Convert.ToInt32(DropDownListDemander.SelectedItem.Value),
                DaySelectorOfExposure.SelectedDateNullableDateTimeContacts.GetDateTime,
                DaySelectorOfTaxation.SelectedDateNullableDateTimeContacts.GetDateTime, cycle,
                cyclemessage, TextBoxOrderNumber.Text.Trim(),
                TextBoxPriceWithoutDPH.Text.Trim(), DropDownListCurrency.SelectedItem.Value,
                DaySelectorCycleStart.SelectedDateNullableDateTimeContacts, IsActive,
                Convert.ToInt32(DropDownListInvoiceType.SelectedItem.Value),authorizedPersonID,invoiceType);
            }
            
            // Items are written on both paths with IdInvoicing, which for a new invoicing is the
            // id just returned.
            TALTERIA.CRM.ABRA.Services.Invoicing.AddInvoicingItems(IdInvoicing,DataSourceForInvoiceItems.Rows);

              // For type "1" the selected invoice type's text is stored as the invoice number.
              if(DropDownListInvoiceType.SelectedItem.Value.Equals("1"))
                TALTERIA.CRM.ABRA.Services.Invoicing.EditInvoiceNumber(IdInvoicing,DropDownListInvoiceType.SelectedItem.Text);
              
              // Only a non-periodical invoicing is mailed, and a SendMail failure throws before
              // the redirect below.
              if(!CheckBoxPeriodicalInvoicing.Checked)
                SendMail();
            
            ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(IdHq,ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.InvoicingABRA);
          }
          else
            IsSavePreviewUsed=true;
        }
      }
      
      /// <summary>
      /// Loads the first selected row into the item form and swaps the add button for the edit
      /// button, so ButtonEditItem later writes into that row. Type "2" puts its ItemSummary into
      /// the unit box, type "3" restores price, unit, unit type and tax rate, and type "1" sets
      /// only its radio button.
      /// </summary>
      private void ImageButtonEditInvoiceItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
      {
        ResetItemForm();

        if(SuperListingControlItems.SelectedDataSourceObjectItems.Length > 0)
        {
          DataRow dr = SuperListingControlItems.SelectedDataSourceObjectItems[0] as DataRow;
          if(dr != null)
          {
            TextBoxItemText.Text = Convert.ToString(dr["ItemText"]);
            Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListInvoiceItemTypes,Convert.ToString(dr["ItemTypeID"]));
            Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListGroups,Convert.ToString(dr["ItemGroupID"]));
            
            ButtonAddItem.Visible = false;
            ButtonEditItem.Visible = true;
            
            RadioButtonItemType1.Checked=false;
            RadioButtonItemType2.Checked=false;
            RadioButtonItemType3.Checked=false;
            string finalPrice="0";
            switch(Convert.ToString(dr["ItemType"]))
            {
              case "1":
                RadioButtonItemType1.Checked=true;
                break;
              case "2":
                TextBoxItemUnit.Text=Convert.ToString(dr["ItemSummary"]);
                finalPrice=TextBoxItemUnit.Text;
                RadioButtonItemType2.Checked=true;
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListItemDPH,Convert.ToString(dr["ItemVAT"]));
                break;
              case "3":
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListItemDPH,Convert.ToString(dr["ItemVAT"]));
                Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownListItemUnitType,Convert.ToString(dr["ItemTyp"]));
                finalPrice = Convert.ToString(dr["ItemSummary"]);
                LabelItemFinalPrice.Text = finalPrice;
                TextBoxItemPrice.Text=Convert.ToString(dr["ItemAmount"]);
                TextBoxItemUnit.Text=Convert.ToString(dr["ItemUnit"]);
                RadioButtonItemType3.Checked=true;
                break;
            }
            // The row's total reaches the client as EditedItemPrice, and OnPreRender's later call
            // with "0" leaves it in place.
            RegisterEditedItemPrice(finalPrice);
          }
        }
      }
      
      /// <summary>
      /// Stores the typed number for the opened invoicing, mails the user given by the loaded row's
      /// Login with the InvoiceIssued template, and returns to the firm's invoicing list. It reads
      /// IvoicingTable, so it needs an opened invoicing.
      /// </summary>
      private void ButtonEditInvoiceNumber_Click(object sender, System.EventArgs e)
      {
        string invoiceNumber = TextBoxInvoiceNumber.Text.Trim();
        TALTERIA.CRM.ABRA.Services.Invoicing.EditInvoiceNumber(IdInvoicing,invoiceNumber);

        ASPNetPortal.Components.Mail msg = new ASPNetPortal.Components.Mail
          (
            _["ACCOUNTING_CreateInvoice_Text7"] + " - " + Hq.Name + " " + _["ACCOUNTING_CreateInvoice_Text8"],
            PortalUser.GetPossiblePortalUserEmail(Convert.ToString(IvoicingTable.Rows[0]["Login"])),
            System.Configuration.ConfigurationSettings.AppSettings["InvoicingMailSender"],
            Server.MapPath(ASPNetPortal.Functions.GetCurrentEmailTemplatesFolder + "/" + "InvoiceIssued.htm")
          );

        string datum = string.Empty;
        if(Dorledex.Components.Functions.IsConvertibleToDateTime(IvoicingTable.Rows[0]["DateFrom"]))
          datum = Convert.ToDateTime(IvoicingTable.Rows[0]["DateFrom"]).ToString("d");

        // The content format receives in order the exposure date in short form (empty when it does
        // not convert), the firm page URL, the firm name, the invoice detail URL and the number.
        string invContent = 
          string.Format(
            _["EmailTemplates_InvoiceIssued_Content"],
            datum,
            ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.GetRedirectURL(IdHq),
            Hq.Name,
            GetRedirectURLToDetail(IdHq,IdInvoicing),
            invoiceNumber
          );

        msg.BodyContentDynamicValues.Add("{InvoiceIssuedTitle}",_["EmailTemplates_InvoiceIssued_Title"]);
        msg.BodyContentDynamicValues.Add("{InvoiceIssuedContent}",invContent);
        // The redirect follows whatever SendMail returns.
        msg.SendMail();

        ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(IdHq,ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.InvoicingABRA);
      }
      
      /// <summary>
      /// Stores the selected state and mails the invoicing's user with the InvoiceStatus template;
      /// the content receives the date, firm page URL, firm name, state text and detail URL in that
      /// order. Like the number handler, it reads IvoicingTable's first row.
      /// </summary>
      private void ButtonEditInvoiceState_Click(object sender, System.EventArgs e)
      {
        TALTERIA.CRM.ABRA.Services.Invoicing.EditInvoiceStatus(IdInvoicing,Convert.ToInt32(RBListState.SelectedValue));
        
        ASPNetPortal.Components.Mail msg = new ASPNetPortal.Components.Mail
          (_["ACCOUNTING_CreateInvoice_Text9"] + " " + Hq.Name,
          PortalUser.GetPossiblePortalUserEmail(Convert.ToString(IvoicingTable.Rows[0]["Login"])),
          System.Configuration.ConfigurationSettings.AppSettings["InvoicingMailSender"],
          Server.MapPath(ASPNetPortal.Functions.GetCurrentEmailTemplatesFolder + "/" + "InvoiceStatus.htm"));
        
        string isDateFrom = string.Empty;
        if(Dorledex.Components.Functions.IsConvertibleToDateTime(IvoicingTable.Rows[0]["DateFrom"]))
          isDateFrom = Convert.ToDateTime(IvoicingTable.Rows[0]["DateFrom"]).ToString("d");
        string urlASPX = ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.GetRedirectURL(IdHq);
        string urlABRA = GetRedirectURLToDetail(IdHq,IdInvoicing);
        string invStatus = string.Format(_["EmailTemplates_InvoiceStatus_Content"],isDateFrom,urlASPX,Hq.Name,RBListState.SelectedItem.Text, urlABRA);
        
        msg.BodyContentDynamicValues.Add("{InvoiceStatusContent}",invStatus);
        msg.BodyContentDynamicValues.Add("{InvoiceStatusTitle}",_["ACCOUNTING_CreateInvoice_Text9"]);
        msg.BodyContentDynamicValues.Add("{FirmName}",Hq.Name);
        msg.SendMail();
        
        ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(IdHq,ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.InvoicingABRA);
      }
      
      /// <summary>
      /// Writes the item form into the row selected in the listing. Every field is first reset to
      /// the type "1" defaults, so changing a row's type keeps no old values: a type "3" row
      /// changed to type "2" has ItemUnit, ItemAmount and ItemTyp back at 0 or empty. The add
      /// button returns whether or not a row was found.
      /// </summary>
      private void ButtonEditItem_Click(object sender, System.EventArgs e)
      {
        FocusItemTextField();
        string itemText=TextBoxItemText.Text.Trim();

        string itemPriceString=TextBoxItemPrice.Text.Trim().Replace(".",",");
        string itemUnitString=TextBoxItemUnit.Text.Trim().Replace(".",",");
        double itemPrice=0;
        double itemUnit=0;
        
        if(Dorledex.Components.Functions.IsConvertibleToDouble(itemPriceString))
          itemPrice=Convert.ToDouble(itemPriceString);
        if(Dorledex.Components.Functions.IsConvertibleToDouble(itemUnitString))
          itemUnit=Convert.ToDouble(itemUnitString);
        
        if(SuperListingControlItems.SelectedIDs.Length > 0)
        {
          // The edit targets the listing's SelectedId, the primary key that Rows.Find looks up; an
          // unknown key changes nothing.
          DataRow dr=DataSourceForInvoiceItems.Rows.Find(SuperListingControlItems.SelectedId);
          if(dr!=null)
          {
            dr.BeginEdit();

            dr["ItemType"]="1";
            dr["ItemSummary"]=0;
            dr["ItemVAT"]=0;
            dr["ItemTyp"]=string.Empty;
            dr["ItemUnit"]=0;
            dr["ItemAmount"]=0;
            dr["ItemText"]=string.Empty;
      
        	  if(RadioButtonItemType2.Checked)
            {
              dr["ItemSummary"]=itemUnit;
              dr["ItemVAT"]=Convert.ToByte(DropDownListItemDPH.SelectedItem.Value);
              dr["ItemType"]="2";
            }
            else if(RadioButtonItemType3.Checked)
            {
              dr["ItemTyp"]=DropDownListItemUnitType.SelectedItem.Value;
              dr["ItemUnit"]=itemUnit;
              dr["ItemAmount"]=itemPrice;
              dr["ItemVAT"]=Convert.ToByte(DropDownListItemDPH.SelectedItem.Value);
              dr["ItemSummary"]=itemUnit*itemPrice;
              dr["ItemType"]="3";
            }
            
            dr["ItemText"]=itemText;
            dr["ItemTypeID"]=DropDownListInvoiceItemTypes.SelectedItem.Value;
      	    dr["ItemTypeName"]=DropDownListInvoiceItemTypes.SelectedItem.Text;
      	    dr["ItemGroupID"]=DropDownListGroups.SelectedItem.Value;
      	    dr["ItemGroupName"]=DropDownListGroups.SelectedItem.Text;
            
            dr.EndEdit();
       	    Bind();
          }
          ResetItemForm();
        }
        ButtonAddItem.Visible = true;
        ButtonEditItem.Visible = false;
      }

      /// <summary>
      /// Supplies the listing's computed columns: unit, unit type and unit price come back only for
      /// type "3" rows, tax and total for all but type "1" rows, and null otherwise. Example: a
      /// type "2" row yields ItemVAT1 and ItemSummary1 but null for ItemUnit1.
      /// </summary>
      private object SuperListingControlItems_PropertyNotFound(object sender, SuperListingControlPropertyNotFoundEventArgs e)
      {
        DataRow dataSourceObjectItem = e.DataSourceObjectItem as DataRow;

        if (dataSourceObjectItem != null)
        {
          switch(e.PropertyName)
          {
            case "ItemUnit1":
              if(Convert.ToString(dataSourceObjectItem["ItemType"]) == "3")
                return dataSourceObjectItem["ItemUnit"];
              return null;
            case "ItemTyp1":
              if(Convert.ToString(dataSourceObjectItem["ItemType"]) == "3")
                return dataSourceObjectItem["ItemTyp"];
              return null;
            case "ItemAmount1":
              if(Convert.ToString(dataSourceObjectItem["ItemType"]) == "3")
                return dataSourceObjectItem["ItemAmount"];
              return null;
            case "ItemVAT1":
              if(Convert.ToString(dataSourceObjectItem["ItemType"]) == "1")
                return null;
              return dataSourceObjectItem["ItemVAT"];
            case "ItemSummary1":
              if(Convert.ToString(dataSourceObjectItem["ItemType"]) == "1")
                return null;
              return dataSourceObjectItem["ItemSummary"];
          }
        }
        return null;
      }

      private string GetSelectedItem(System.Web.UI.WebControls.DropDownList dd)
      {
        string SelectIndex = string.Empty;
        SelectIndex = Request.Form[dd.ClientID.Replace('_',':')];
        return SelectIndex;
      }
      
    #endregion
    
    #region Web Form Designer generated code
			protected override void OnInit(EventArgs e)
			{
        // FunctionPanel is added to the listing's OtherFunctions before InitializeComponent wires
        // the handlers and base.OnInit runs.
        Dorledex.Components.Functions.AddControlsToChildControlsCollection(SuperListingControlItems.OtherFunctions, new System.Web.UI.Control[]{FunctionPanel});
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
        this.Load += new System.EventHandler(this.Page_Load);
				
				this.ButtonGoBack.Click+=new System.EventHandler(this.ButtonGoBack_Click);

        this.CheckBoxPeriodicalInvoicing.CheckedChanged += new EventHandler(this.CheckBoxPeriodicalInvoicing_CheckedChanged); 
        
        this.ButtonAddItem.Click+=new System.EventHandler(this.ButtonAddItem_Click);
        this.SuperListingControlItems.ItemsDeleting += new SuperListingControlItemsDeleteEventHandler(this.SuperListingControlItems_ItemsDeleting); 
        this.ButtonSaveInvoice.Click+=new System.EventHandler(this.ButtonSaveInvoice_Click);
        this.ButtonGoToEdit.Click+=new System.EventHandler(this.ButtonGoToEdit_Click);
      	
      	this.ButtonEditInvoiceNumber.Click+=new System.EventHandler(this.ButtonEditInvoiceNumber_Click);
      	this.ButtonEditInvoiceState.Click+=new System.EventHandler(this.ButtonEditInvoiceState_Click);
      	
      	this.SuperListingControlItems.PropertyNotFound+=new SuperListingControlPropertyNotFoundEventHandler(this.SuperListingControlItems_PropertyNotFound);
      	this.ImageButtonEditInvoiceItem.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonEditInvoiceItem_Click);

        this.ButtonEditItem.Click+=new System.EventHandler(this.ButtonEditItem_Click);
}
			#endregion
  }
}
