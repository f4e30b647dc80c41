/*
 * Provides an advanced document search form whose results are shown by the DocumentsReview
 * control. During init it fills the author list from the user list, fills the search-area list
 * with the three SearchArea choices, and attaches each date picker to its label, all before the
 * event handlers are wired. On a search click it turns the text boxes, list selections and the
 * four optional date bounds into a RowFilling object and assigns it to DocumentsReview, which runs
 * the query. The four date pickers are linked: opening any one of them closes the other three.
 */
namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using ASPNetPortal;
	using Ixleria.Torlafen.Activities.Web;
	using Ixleria.Torlafen.Contacts.Support;
	
	public abstract class AdvancedSearch : PortalModuleControl
	{
    protected TextBox SearchedExpressionTextBox;
    protected ListBox SearchedLocationListBox;
    protected ListBox DocumentAuthorListBox;
    protected Button SearchButton;
    protected DaySelector CalendarCreatedDateFrom;
    protected DaySelector CalendarCreatedDateTo;
    protected DaySelector CalendarModifiedDateFrom;
    protected DaySelector CalendarModifiedDateTo;
    protected TextBox ContactNameTextBox;
    protected TextBox ProjectNameTextBox;
    protected AdvancedSearchResults DocumentsReview;
    protected Label CalendarCreatedDateFromAttachedLabel;
    protected Label CalendarCreatedDateToAttachedLabel;
    protected Label CalendarModifiedDateFromAttachedLabel;
    protected Label CalendarModifiedDateToAttachedLabel;

///////////////////////////////////////////////////////////////////////////////////////////////

    private void Page_Load(object sender, System.EventArgs e)
    {}

///////////////////////////////////////////////////////////////////////////////////////////////

    private void BindFormListBoxes()
    {
      AdminDB adm = new AdminDB();

      // Each author item shows the user's Name and submits the user's Email.
      DocumentAuthorListBox.DataTextField = "Name";
      DocumentAuthorListBox.DataValueField = "Email";
      DocumentAuthorListBox.DataSource = adm.GetUsers();
      DocumentAuthorListBox.DataBind();
      // The placeholder at index 0 has the value "UNDEFINED", which SearchButton_OnClick passes to
      // Nz as an extra argument when it reads the author.
      DocumentAuthorListBox.Items.Insert(0, new ListItem("<< vyberte >>", "UNDEFINED"));

      DocumentDB doc = new DocumentDB();

      // Each item's value is the SearchArea member name, so SearchButton_OnClick can turn the
      // selected value back into the enum with Enum.Parse.
      ListItem[] searchLocationItems = 
        new ListItem[] { 
                         new ListItem("názvu", DocumentDB.SearchArea.OnlyTitle.ToString()),
                         new ListItem("názvu, popisu", DocumentDB.SearchArea.TitleAndDescription.ToString()),
                         new ListItem("názvu, popisu a obsahu", DocumentDB.SearchArea.TitleAndDescriptionAndContent.ToString())
                       };
      SearchedLocationListBox.Items.AddRange(searchLocationItems);
      // Only TitleAndDescriptionAndContent contains "Content", so the widest search area starts
      // selected and the other two are cleared.
      foreach(ListItem item in SearchedLocationListBox.Items)
      {
        if(item.Value.IndexOf("Content") > -1) 
        {
          item.Selected = true;
        }
        else
        {
          item.Selected = false;
        }      
      }
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected void SearchButton_OnClick(object sender, System.EventArgs e)
    {
      if(Page.IsPostBack)
      {
        DocumentDB doc = new DocumentDB();
        // The parse depends on the item values set in BindFormListBoxes; a value that is not a
        // SearchArea member name would throw here.
        object searchedLocationValue = Enum.Parse(typeof(DocumentDB.SearchArea), SearchedLocationListBox.SelectedItem.Value);
        
        // Each of the four bounds starts as NullableDateTime.Null and gets a value only when its
        // picker has a date, so an empty picker passes Null to RowFilling.
        NullableDateTime NCreatedFrom = NullableDateTime.Null;
        if(!this.CalendarCreatedDateFrom.SelectedDate.IsNull)
        {
          NCreatedFrom = new NullableDateTime(this.CalendarCreatedDateFrom.SelectedDate.GetDateTime);
        }
        
        NullableDateTime NCreatedTo = NullableDateTime.Null;
        if(!this.CalendarCreatedDateTo.SelectedDate.IsNull)
        {
          NCreatedTo = new NullableDateTime(this.CalendarCreatedDateTo.SelectedDate.GetDateTime);
        }
        
        NullableDateTime NModifiedFrom = NullableDateTime.Null;
        if(!this.CalendarModifiedDateFrom.SelectedDate.IsNull)
        {
          NModifiedFrom = new NullableDateTime(this.CalendarModifiedDateFrom.SelectedDate.GetDateTime);
        }

        NullableDateTime NModifiedTo = NullableDateTime.Null;
        if(!this.CalendarModifiedDateTo.SelectedDate.IsNull)
        {
          NModifiedTo = new NullableDateTime(this.CalendarModifiedDateTo.SelectedDate.GetDateTime);
        }
        
        // The filtered text goes through Nz and is joined with "" so it is a string; a non-empty
        // result gets a trailing "*", for example "report" becomes "report*", and an empty one
        // stays empty.
        string seText = SqlFunctions.FilterSearchedText(SearchedExpressionTextBox.Text);
        string seValue = Functions.Nz(seText, "", true, "") + "";
        if(seValue.Length > 0)
        {
          seValue += "*";
        }
        
        string sexpr = seValue;
        DocumentDB.SearchArea sloc = (DocumentDB.SearchArea)searchedLocationValue;
        string scont = (string)Functions.Nz(SqlFunctions.FilterSearchedText(ContactNameTextBox.Text), "", true, "");
        string sproj = (string)Functions.Nz(SqlFunctions.FilterSearchedText(ProjectNameTextBox.Text), "", true, "");
        // With no selected author this gives ""; otherwise the extra "UNDEFINED" argument matches
        // the value of the placeholder item.
        string sauth = DocumentAuthorListBox.SelectedItem == null ? "" : (string)Functions.Nz(DocumentAuthorListBox.SelectedItem.Value, "", true, "", "UNDEFINED");
        // The criteria also carry the current user's email from PortalSecurity and -1 as the last
        // argument.
        RowFilling rf = 
          new RowFilling(sexpr, sloc, scont, sproj, sauth, 
                         NCreatedFrom, 
                         NCreatedTo,
                         NModifiedFrom,
                         NModifiedTo,
                         PortalSecurity.UserEmail,
                         -1);

        // Assigning RowBinder hands the criteria to the results control; this handler runs no
        // query itself.
        DocumentsReview.RowBinder = rf;
      }
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void CalendarCreatedDateFrom_OnCalendarOpen(object sender, System.EventArgs e)
    {
      this.CalendarCreatedDateTo.CloseCalendar();
      this.CalendarModifiedDateFrom.CloseCalendar();
      this.CalendarModifiedDateTo.CloseCalendar();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void CalendarCreatedDateTo_OnCalendarOpen(object sender, System.EventArgs e)
    {
      this.CalendarCreatedDateFrom.CloseCalendar();
      this.CalendarModifiedDateFrom.CloseCalendar();
      this.CalendarModifiedDateTo.CloseCalendar();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void CalendarModifiedDateFrom_OnCalendarOpen(object sender, System.EventArgs e)
    {
      this.CalendarCreatedDateFrom.CloseCalendar();
      this.CalendarCreatedDateTo.CloseCalendar();
      this.CalendarModifiedDateTo.CloseCalendar();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void CalendarModifiedDateTo_OnCalendarOpen(object sender, System.EventArgs e)
    {
      this.CalendarCreatedDateFrom.CloseCalendar();
      this.CalendarCreatedDateTo.CloseCalendar();
      this.CalendarModifiedDateFrom.CloseCalendar();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void AttachLabelsToLabelEditControls()
    {
      // Each picker gets the label it is linked to; the pairs must match by name, or a picker
      // would drive the wrong label.
      this.CalendarCreatedDateFrom.AttachedLabel = this.CalendarCreatedDateFromAttachedLabel;
      this.CalendarCreatedDateTo.AttachedLabel = this.CalendarCreatedDateToAttachedLabel;
      this.CalendarModifiedDateFrom.AttachedLabel = this.CalendarModifiedDateFromAttachedLabel;
      this.CalendarModifiedDateTo.AttachedLabel = this.CalendarModifiedDateToAttachedLabel;
    }

///////////////////////////////////////////////////////////////////////////////////////////////
    
    protected override void OnInit(EventArgs e)
    {
      // The lists are filled and the labels attached on every request, including postbacks, so the
      // items exist before the posted selections are applied.
      BindFormListBoxes();
      AttachLabelsToLabelEditControls();

      //
      // Required for designer support
      //
      InitializeComponent();
      base.OnInit(e);
    }
    
    private void InitializeComponent()
    {

      this.Load += new System.EventHandler(this.Page_Load);
      this.SearchButton.Click += new EventHandler(this.SearchButton_OnClick);
      this.CalendarCreatedDateFrom.CalendarOpen += new EventHandler(this.CalendarCreatedDateFrom_OnCalendarOpen);
      this.CalendarCreatedDateTo.CalendarOpen += new EventHandler(this.CalendarCreatedDateTo_OnCalendarOpen);
      this.CalendarModifiedDateFrom.CalendarOpen += new EventHandler(this.CalendarModifiedDateFrom_OnCalendarOpen);
      this.CalendarModifiedDateTo.CalendarOpen += new EventHandler(this.CalendarModifiedDateTo_OnCalendarOpen);
    }
	}
}
