/*
 * Drives an activity search form and its result listing. On the first request, BindCriteria fills
 * the type, owner and priority dropdowns. On each postback, Filter copies every input into one
 * shared ActivityFilter, and its helper getters turn empty or unparsable fields into nulls.
 * Clicking search clears the cached result and resets the listing to its first page. The listing
 * then pulls its rows through the RebindSLC handler, which runs the filtered query at most once
 * per request via FindedActivities. Per-row values that the listing cannot read directly from an
 * activity come from the PropertyNotFound handler.
 */
namespace Dorledex.DesktopModules.Activities
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using ASPNetPortal;

    using Ixleria.Torlafen.Activities.Entities;
    using Ixleria.Torlafen.Activities.Services;
    using Ixleria.Torlafen.Activities.Shared;
    using Ixleria.Core;

    using Dorledex.Components.UserControls.SLC;
    using Dorledex.Components;
    using Functions = ASPNetPortal.Functions;

    public class SearchActivityControl : PortalModuleControl
    {
        #region Constants

        /// <summary>
        /// A result count exactly equal to this value triggers the alert in SearchActivities, and
        /// the number is also shown in the alert text.
        /// </summary>
        private const int MaxShowItems = 200;

        #endregion

        #region Html Components

        protected TextBox               TextBoxText;
        protected ASPNetPortal.Components.UserControls.LabelEdit LabelEditCompletedFrom;
        protected ASPNetPortal.Components.UserControls.LabelEdit LabelEditCompletedTo;
        protected TextBox               TextBoxLocation;
        protected CheckBox              CheckBoxSearchInNote;
        protected DropDownList          DropDownListActivityType_All;
        protected DropDownList          DropDownListActivityType_OnlyEvents;
        protected DropDownList          DropDownListActivityType_OnlyTasks;
        protected DropDownList          DropDownListOwner;
        protected DropDownList			DropDownListPriority;
        protected DropDownList			DropDownListActivityKind;

        protected Label                 LabelContact;
        protected Label                 LabelProcessFrom;
        protected Label                 LabelProcessTo;
        protected Label                 LabelDeadlineFrom;
        protected Label                 LabelDeadlineTo;
        protected Label                 LabelCompletedFrom;
        protected Label                 LabelCompletedTo;

        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorProcessFrom;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorProcessTo;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorDeadlineFrom;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorDeadlineTo;
        
        protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupFirms;
        protected ASPNetPortal.Components.WebControls.Button ButtonSearch;

        protected Dorledex.Components.UserControls.SLCNewVersion Activities;

        protected Label LabelCreatedDateFrom;
        protected Label LabelCreatedDateTo;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DayselectorCreatedDateFrom;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DayselectorCreatedDateTo;
        #endregion

        /// <summary>
        /// Holds the query result. Null means the query has not run yet in this request or was
        /// cleared by a new search.
        /// </summary>
        private Ixleria.Torlafen.Activities.Entities.IActivity[]  _FindedActivities = null;
        /// <summary>
        /// A single filter instance is reused, and Filter overwrites its fields from the controls
        /// on every read.
        /// </summary>
        private ActivityFilter                              _Filter = new ActivityFilter();
        private DataView                                    _Users = null;

        /// <summary>
        /// Runs ActivityServices.ListActivitiesByFilter only on first access. The RebindSLC handler
        /// and SearchActivities therefore share one query, unless ButtonSearch_Click resets the
        /// cache first.
        /// </summary>
        private IActivity[] FindedActivities
        {
            get
            {
                if (_FindedActivities != null)
                    return _FindedActivities;
                
                _FindedActivities = ActivityServices.ListActivitiesByFilter(this.Filter);
                return _FindedActivities;
            }
        }

        /// <summary>
        /// Copies every criterion from the form controls into _Filter each time it is read, so the
        /// filter always reflects the current input. Date bounds come straight from the day
        /// selectors, while owner, kind, type, priority and completion go through the parsing
        /// getters below.
        /// </summary>
        public ActivityFilter Filter
        {
            get
            {
                _Filter.Text = TextBoxText.Text; 
                _Filter.SearchInNote = CheckBoxSearchInNote.Checked;
            
                _Filter.IdContact = this.IdContact;
                
                _Filter.ActivityKind = ActivityKind;
                _Filter.IdActivityType = IdActivityType;
                _Filter.IdOwner = IdOwner;

                _Filter.ProcessFrom = DaySelectorProcessFrom.SelectedDate;
                _Filter.ProcessTo   = DaySelectorProcessTo.SelectedDate;
                _Filter.DeadlineFrom = DaySelectorDeadlineFrom.SelectedDate;
                _Filter.DeadlineTo = DaySelectorDeadlineTo.SelectedDate;
                _Filter.CompletedFrom = CompletedFrom;
                _Filter.CompletedTo = CompletedTo;
                _Filter.Location = TextBoxLocation.Text;
                _Filter.Priority = IdPriority;

                _Filter.CreatedDateFrom = DayselectorCreatedDateFrom.SelectedDate;
                _Filter.CreatedDateTo = DayselectorCreatedDateTo.SelectedDate;

                return _Filter;
            }
        }


        private NullableInt IdOwner
        {
            get
            {
                NullableInt idOwner = null;
                // An empty value is the placeholder item added by InsertFirstItem and means no
                // owner filter.
                if (this.DropDownListOwner.SelectedValue != string.Empty)
                    idOwner = int.Parse(this.DropDownListOwner.SelectedValue);

                return idOwner;
            }
        }

        private NullableGuid IdContact
        {
            get
            {
                NullableGuid idContact = null;
                // The lookup's default item counts as no contact, even if it carries a value.
                if ( !this.WebServiceLookupFirms.IsDefaultItemSelected && this.WebServiceLookupFirms.Value != string.Empty)
                {
                    // WebServiceLookup can return guid like this idperson|idcompany
                    string[] splittedGuids = this.WebServiceLookupFirms.Value.Split('|');
                    // For example, "A" yields A as the person and "A|B" yields B, the firm. A
                    // value with three or more parts leaves the contact null.
                    if (splittedGuids.Length == 1) // is it ID of Person (Person do not have Father)
                        idContact = new NullableGuid (new Guid(splittedGuids[0]));
                    else if (splittedGuids.Length == 2)
                        idContact = new NullableGuid(new Guid(splittedGuids[1]));// Father's(Firm) Id
                }

                return idContact;
            }
        }

        private NullableInt ActivityKind
        {
            get
            {
                NullableInt idActivityKind = NullableInt.Null;
                // "3" is the value of the "both" item from FillLanguageTexts and gives a null
                // kind. "0" and "1" (events only, tasks only) are parsed to ints.
                if (this.DropDownListActivityKind.SelectedValue != "3")
                    idActivityKind = int.Parse(this.DropDownListActivityKind.SelectedValue);

                return idActivityKind;
            }
        }

        private NullableInt IdActivityType
        {
            get
            {
                NullableInt idActivityType = null;
                // With no kind chosen, the all-types list applies. Otherwise only the list
                // matching the chosen kind is read. For example, with the kind set to events and
                // OnlyEvents at "7", the result is 7 even if the All list has a selection.
                if (ActivityKind.IsNull && this.DropDownListActivityType_All.SelectedValue  != string.Empty)
                    idActivityType = int.Parse(this.DropDownListActivityType_All.SelectedValue);
                else
                {
                    if (!ActivityKind.IsNull && ActivityKind.ToInt() == (int)Activity.Kinds.EVENT && this.DropDownListActivityType_OnlyEvents.SelectedValue != string.Empty)
                    {
                        idActivityType = int.Parse( this.DropDownListActivityType_OnlyEvents.SelectedValue);
                        return idActivityType;
                    }
                    // A kind whose own list still shows the placeholder leaves the type null.
                    if (!ActivityKind.IsNull && ActivityKind.ToInt() == (int)Activity.Kinds.TASK && this.DropDownListActivityType_OnlyTasks.SelectedValue  != string.Empty)
                        idActivityType = int.Parse(this.DropDownListActivityType_OnlyTasks.SelectedValue); 
                }

                return idActivityType;
            }
        }

        private NullableInt IdPriority
        {
            get
            {
                NullableInt idPriority = null;
                if (this.DropDownListPriority.SelectedValue  != string.Empty)
                    idPriority = int.Parse(this.DropDownListPriority.SelectedValue);

                return idPriority;
            }
        }

        private NullableInt CompletedFrom
        {
            get
            {
                NullableInt completedFrom = null;
                // Any text that int.Parse rejects, including an empty string, leaves the bound
                // null instead of failing the search. For example, "50" gives 50 and "abc" gives
                // null.
                try
                {
                    completedFrom = int.Parse(LabelEditCompletedFrom.Text);
                }
                catch 
                {

                }

                return completedFrom; 
            }
        }

        private NullableInt CompletedTo
        {
            get
            {
                // Applies the same parse-or-null rule to the upper completion bound.
                NullableInt completedTo = null;
                try
                {
                    completedTo = int.Parse(LabelEditCompletedTo.Text);
                }
                catch 
                {

                }

                return completedTo;
            }
        }

        /// <summary>
        /// Loads all users once per control instance and sorts the view by the Name column.
        /// BindCriteria uses this view as the source of the owner list.
        /// </summary>
        private System.Data.DataView Users
        {
            get
            {
                if (_Users != null)
                    return _Users;

                AdminDB adminDb = new AdminDB();
                DataTable dtblUsers = adminDb.GetUsers();
                _Users = dtblUsers.DefaultView;
                _Users.Sort = "Name";
               
                return _Users;
            }
        }

        /// <summary>
        /// On the first load, the criteria lists are built. On postbacks, the base SaveControlState
        /// is called instead, and OnPreRender calls LoadControlState only on the first load.
        /// FillLanguageTexts runs on both paths but adds items only on the first load.
        /// </summary>
        protected virtual void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                BindCriteria();
            else
                base.SaveControlState();			
            FillLanguageTexts();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender (e);
            this.ButtonSearch.Attributes.Add("Title", _["ACTIVITIES_SearchActivityControl_ButtonSearchTitle"]);
            if (!Page.IsPostBack)
                base.LoadControlState();
        }

        private void FillLanguageTexts()
        {
            if(!this.IsPostBack)
            {
                // The values "3", "0" and "1" are what ActivityKind and IdActivityType parse, and
                // "3" must stay the "both" marker.
                this.DropDownListActivityKind.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_ActivityKindSearchBoth"], "3"));
                this.DropDownListActivityKind.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_ActivityKindSearchEventsOnly"], "0"));
                this.DropDownListActivityKind.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_ActivityKindSearchTasksOnly"], "1"));
            }
        }

        /// <summary>
        /// Read once per control instance from app settings. When true, DisplayText prefixes each
        /// row with the activity type name.
        /// </summary>
        private bool isActivityPrefix = ASPNetPortal.Functions.GetBooleanFromAppSettings("ActivityTextTypePrefix");

        private void RegisterMaxItemsAlert()
        {
            // Wraps MaxShowItems in localized text. Because the script key is fixed, the alert is
            // registered at most once per page.
            string script = "<script>alert(\" " + _["ACTIVITIES_SearchActivityControl_JS_RegisterMaxItemsAlert1"] + " " + MaxShowItems + " " + _["ACTIVITIES_SearchActivityControl_JS_RegisterMaxItemsAlert2"] + "\" );</script>";
            this.Page.RegisterStartupScript("RegisterMaxItemsAlert", script);
        }

        private void BindCriteria()
        {
            // The browser calls DropDownListActivityKindChange whenever the kind selection
            // changes.
            this.DropDownListActivityKind.Attributes.Add("onchange", "DropDownListActivityKindChange();");

            // Each type list gets a placeholder with an empty value after binding, and the getters
            // read that empty value as no filter.
            DropDownListActivityType_All.DataSource = ActivityTypeServices.ListActiveActivityTypes();
            DropDownListActivityType_All.DataBind();
            InsertFirstItem(DropDownListActivityType_All);

            DropDownListActivityType_OnlyEvents.DataSource = ActivityTypeServices.ListActiveActivityTypesByKind(Activity.Kinds.EVENT);
            DropDownListActivityType_OnlyEvents.DataBind();
            InsertFirstItem(DropDownListActivityType_OnlyEvents);

            DropDownListActivityType_OnlyTasks.DataSource = ActivityTypeServices.ListActiveActivityTypesByKind(Activity.Kinds.TASK);
            DropDownListActivityType_OnlyTasks.DataBind();
            InsertFirstItem(DropDownListActivityType_OnlyTasks);

            DropDownListOwner.DataSource = this.Users;
            DropDownListOwner.DataBind();
            InsertFirstItem(DropDownListOwner);

            // Priority item values are the integer values of Activity.Priority, which IdPriority
            // parses back into the filter.
            DropDownListPriority.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_PriorityASAP"], ((int)Activity.Priority.ASAP).ToString()));
            DropDownListPriority.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_PriorityHigh"],Convert.ToInt32(Activity.Priority.HIGH).ToString()));
            DropDownListPriority.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_PriorityMedium"],Convert.ToInt32(Activity.Priority.MEDIUM).ToString()));
            DropDownListPriority.Items.Add(new ListItem(_["ACTIVITIES_SearchActivityControl_PriorityLow"],Convert.ToInt32(Activity.Priority.LOW).ToString()));
            DropDownListPriority.DataBind();
            InsertFirstItem(DropDownListPriority);
        }

        private void InsertFirstItem(DropDownList ddl)
        {
            // Index 0 puts the placeholder above all bound items, and its empty value is what the
            // Id getters test for.
            ddl.Items.Insert(0, new ListItem(_["ACTIVITIES_SearchActivityControl_FirstDropDownListItem"], string.Empty));
        }

        private void  ButtonSearch_Click(object sender, EventArgs e)
        {
            // Clearing the cache forces the next FindedActivities read to rerun the query with the
            // new criteria.
            _FindedActivities = null;
            // Resets paging so a new result set does not open on a page number left over from the
            // previous search.
            this.Activities.GoToFirstPage();
            SearchActivities();
        }

        public virtual void SearchActivities()
        {
            // Reading FindedActivities here runs the query if it is not cached. For example, 200
            // results raise the alert and 199 do not.
            if (this.FindedActivities != null && this.FindedActivities.Length == MaxShowItems)
                RegisterMaxItemsAlert();
        }

        /// <summary>
        /// Computes values for listing columns that an IActivity does not expose directly, keyed by
        /// e.PropertyName. Any unknown name yields an empty string.
        /// </summary>
        private object Activities_PropertyNotFound(object sender, Dorledex.Components.UserControls.SLC.SuperListingControlPropertyNotFoundEventArgs e)
        {
            IActivity act = e.DataSourceObjectItem as IActivity;
            string stKey = e.PropertyName;

            switch (stKey)
            {
                // With no start date, this returns the finish date, or DateTime.MinValue if that
                // is missing too. A task that has a start date still gives MinValue, and any other
                // activity gives its start date.
                case "FinishDateValue": 
                    if (act.StartDate.IsNull)
                    {
                        if (act.FinishDate.IsNull)
                            return DateTime.MinValue;
                        return act.FinishDate.GetDateTime;
                    }
                    if (act is ITask)
                        return DateTime.MinValue;

                    return act.StartDate.GetDateTime;
                case "EmailPictureStyle":
                    // An IdDocumentEmail of -1 hides the email icon.
                    if (act.IdDocumentEmail == -1)
                        return "display: none";
				    
                    return "display: block";
                case "UrlToActivity":
                    // Events and tasks open different edit pages, each keyed by the activity's
                    // PrimaryId.
                    if (act is IEvent)
                    {
                        return Ixleria.Torlafen.Activities.Web.EditEvent.GetRedirectURL(this, new Hashtable {{"IDEvent", act.PrimaryId}});
                    } 
				    
                    return Ixleria.Torlafen.Activities.Web.EditTask.GetRedirectURL(this, new Hashtable { { "IDTask", act.PrimaryId } });
                case "ActivityTypeIcon":
                    string imageLocation = Functions.GetCurrentImagesFolder + "/" + act.ActivityType.IconPath;

                    return imageLocation;
                case "ActivityTypeTitle":
                    string activityTypeName = act.ActivityType.Name;

                    return activityTypeName;
                case "DisplayText":
                    string displayText = act.Text;
				    
                    // For example, type "Call" with text "Follow up" gives "Call - Follow up",
                    // while empty text gives just "Call".
                    if (this.isActivityPrefix)
                        displayText = act.ActivityType.Name + ((act.Text == string.Empty) ? "" : " - " + act.Text);

                    return displayText;
                case "Contact":
                    // Shows the person name with the customer in parentheses, as in "Person
                    // (Firm)". With only a customer, it shows the customer name alone, and with
                    // neither it returns an empty string.
                    string contact = string.Empty;
                    if (!act.ContactPersonId.IsNull)
                        contact = act.ContactPersonName;
				    
                    if (!act.CustomerId.IsNull)
                        if (contact != string.Empty)
                            contact += " (" + act.CustomerName + ")";
                        else
                            contact = act.CustomerName;

                    return contact;
                case "UrlToContact":
                    string url = string.Empty;
                    // The person detail link is used over the firm detail link when both ids are
                    // set.
                    if (!act.ContactPersonId.IsNull)
                        url = ASPNetPortal.DesktopModules.Contacts.ShowPersonDetail.GetRedirectURL(act.ContactPersonId.ToGuid());
                    else
                        if (!act.CustomerId.IsNull)
                            url = ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.GetRedirectURL(act.CustomerId.ToGuid());

                    return url;
                case "TaskCompleted":
                    string taskCompleted = string.Empty;
                    ITask task = act as ITask;
				    
                    if(task!= null)
                        taskCompleted = task.PercentCompleted + " %";

                    return taskCompleted;
                case "PercentCompleted":
                    ITask taskPerc = act as ITask;
				    
                    // Tasks get the raw number here, while all other activities get an empty
                    // string.
                    if(taskPerc!=null)
                        return taskPerc.PercentCompleted;
				    
                    return string.Empty;
                case "ComposedDate":
                    string result = string.Empty;

                    // Tasks show only their finish date, or nothing if it is missing. Events show
                    // the start date and time through the finish time, adding the finish date only
                    // when it falls on another day.
                    if(act is ITask) 
                    {
                        if(!act.FinishDate.IsNull)
                            result = act.FinishDate.GetDateTime.ToString("d.M.yyyy");
                    } 
                    else 
                    {
                        // an event may have only one of its dates
                        DateTime start = act.StartDate.IsNull ? act.FinishDate.GetDateTime : act.StartDate.GetDateTime;
                        // A missing finish collapses to the start, so such an event shows a
                        // zero-length time range on its start day.
                        DateTime finish = act.FinishDate.IsNull ? start : act.FinishDate.GetDateTime;

                        // Only year, month and day are compared, so times on the same calendar day
                        // still count as one day. The "t" format follows the current culture's
                        // short time pattern.
                        if(start.Year == finish.Year && start.Month == finish.Month && start.Day == finish.Day)
                            result = start.ToString("d.M.yyyy") + "&nbsp;"
                                + start.ToString("t") + "&nbsp;-&nbsp;" + finish.ToString("t");
                        else
                            result = start.ToString("d.M.yyyy") + "&nbsp;"
                                + start.ToString("t") + "&nbsp;-&nbsp;" + finish.ToString("d.M.yyyy")
                                + "&nbsp;" + finish.ToString("t");
                    }
				    
                    // Decoding turns the &nbsp; entities into non-breaking space characters.
                    return HttpUtility.HtmlDecode(result);
                case "Location":
                    string mapLocation = string.Empty;
                    IEvent evAct = act as IEvent;
                    // Only events carry a location, so tasks give an empty string.
                    if (evAct != null)
                        mapLocation = evAct.Location;

                    return mapLocation;
                default:
                    return string.Empty;
            }
        }

        private object Activities_RebindSLC(object sender, System.EventArgs e)
        {
            // The listing calls this to get its rows, and the query runs first if no result is
            // cached.
            return FindedActivities;
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Registers the load, search and listing handlers and attaches each input to its label.
        /// OnInit calls this before base.OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ButtonSearch.ServerClick += new System.EventHandler(this.ButtonSearch_Click);
            this.Activities.RebindSLC += new Dorledex.Components.UserControls.SLCNewVersion.BindSLCEventHandler(this.Activities_RebindSLC);
            this.Activities.PropertyNotFound += new Dorledex.Components.UserControls.SuperListingControlPropertyNotFoundEventHandler(this.Activities_PropertyNotFound);

            this.WebServiceLookupFirms.AttachedLabel        = this.LabelContact;
            this.DaySelectorProcessFrom.AttachedLabel       = this.LabelProcessFrom;
            this.DaySelectorProcessTo.AttachedLabel         = this.LabelProcessTo;
            this.DaySelectorDeadlineFrom.AttachedLabel      = this.LabelDeadlineFrom;
            this.DaySelectorDeadlineTo.AttachedLabel        = this.LabelDeadlineTo;
            this.LabelEditCompletedFrom.AttachedLabel       = this.LabelCompletedFrom;
            this.LabelEditCompletedTo.AttachedLabel         = this.LabelCompletedTo;
            this.DayselectorCreatedDateFrom.AttachedLabel   = this.LabelCreatedDateFrom;
            this.DayselectorCreatedDateTo.AttachedLabel     = this.LabelCreatedDateTo;
        }
	}
}
