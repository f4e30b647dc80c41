/*
 * Edits one announcement of a portal module. Page_Load reads the module id and an optional item id
 * from the request and looks up the module's authorized roles. On the first load it either fills
 * the form from the stored record or sets it up for a new entry. On save, ValidateDaySelectors
 * checks the two visibility dates before SetDaySelectorVariables copies them into the
 * _visibleFrom/_visibleTo fields that the add or update call reads. The authorized save passes an
 * extra true flag to the data layer. Delete, cancel and every successful save end in GoBack, and
 * all handlers are wired during Page.Init.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using ASPNetPortal.Admin;
using Dorledex;
using System.Data.SqlClient;
using ASPNetPortal.Components.WebControls;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Activities.Shared;
using NullableDateTime = Ixleria.Torlafen.Contacts.Support.NullableDateTime;



namespace ASPNetPortal
{
    /// <summary>
    /// The four overrides tell the Portal base class which module instance and which tab roles
    /// govern access to this page.
    /// </summary>
    public class EditAnnouncements : Portal
    {


        /// <summary>
        /// Set at the end of every Page_Load, postbacks included, and passed to UpdateContent by
        /// the plain save button.
        /// </summary>
        private string ActualCulture = null;

        protected ASPNetPortal.Components.UserControls.DaySelector DaySelectorVisibleFrom;
        protected ASPNetPortal.Components.UserControls.DaySelector DaySelectorVisibleTo;
        protected System.Web.UI.WebControls.Label LabelDaySelectorVisibleFrom;
        protected System.Web.UI.WebControls.Label LabelDaySelectorVisibleTo;
        protected ASPNetPortal.Components.UserControls.LabelEdit TitleField;
        protected System.Web.UI.WebControls.Label LabelTitleField;
        protected System.Web.UI.WebControls.TextBox DescriptionField;
        protected System.Web.UI.WebControls.TextBox CategoryField;




        protected System.Web.UI.WebControls.Button updateButton;
        protected System.Web.UI.WebControls.Button authSaveButton;
        protected System.Web.UI.WebControls.LinkButton cancelButton;
        protected ASPNetPortal.Components.WebControls.Button deleteButton;
        protected System.Web.UI.WebControls.Label CreatedBy;
        protected System.Web.UI.WebControls.Label CreatedDate;
        protected System.Web.UI.WebControls.CustomValidator CustomValidation;

        protected Cultures Cultures;
        protected ASPNetPortal.Admin.ModuleChooser MoreLinkField;
        protected HtmlEditorWebControl HtmlEditorWebControl1;
        protected System.Web.UI.HtmlControls.HtmlTableRow TRline;

        /// <summary>
        /// itemId 0 means a new announcement; any other value selects an existing record to load,
        /// update or delete.
        /// </summary>
        int itemId = 0;
        int moduleId = 0;

        private AnnouncementsDB announcementDB = new AnnouncementsDB();

        /// <summary>
        /// Filled only by SetDaySelectorVariables and read right after by the add or update calls;
        /// Page_Load uses locals of the same names instead.
        /// </summary>
        private DateTime _visibleTo;
        private DateTime _visibleFrom;

        protected override int GetModuleInstanceId()
        {
            // Returns whatever Page_Load has put in moduleId, so before Load runs this is 0.
            return moduleId;
        }
        protected override int GetAccessModuleId()
        {
            // Maps the module instance to its module definition id for the access check.
            return PortalSecurity.GetModuleDefIdByInstanceId(GetModuleInstanceId());
        }
        protected override string GetModuleTabAuthRoles()
        {
            // Tab roles come from the active tab of the PortalSettings object stored in the
            // current request's items.
            PortalSettings _PortalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            return PortalSecurity.GetTabAccessAuthorizedRoles(_PortalSettings.ActiveTab.TabId);
        }
        protected override string GetModuleTabEditRoles()
        {
            PortalSettings _PortalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            return PortalSecurity.GetTabAuthorizedEditors(_PortalSettings.ActiveTab.TabId);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Shows either the HTML editor or the plain text box; UpdateContent and
            // authSaveButton_Click later pick the saved text by which of the two is visible.
            if (Functions.IsUpLevelBrowser())
            {
                HtmlEditorWebControl1.Visible = true;
                DescriptionField.Visible = false;
            }
            else
            {
                HtmlEditorWebControl1.Visible = false;
                DescriptionField.Visible = true;
            }


            // The "0" prefix lets a missing Mid parse as 0, and Mid=12 becomes "012", which is 12.
            // ItemId has no such prefix, so a present but non-numeric value throws.
            moduleId = int.Parse("0" + Request.Params["Mid"]);
            if (Request.Params["ItemId"] != null)
                itemId = int.Parse(Request.Params["ItemId"]);

            // authRoles stays "" unless the first table has a row, in which case the first row's
            // AuthorizedRoles column is used.
            System.Data.DataSet roles = PortalSecurity.GetAuthorizedRolesForSingleModuleInstance(moduleId);
            string authRoles = "";
            if ((roles != null) && (roles.Tables.Count > 0))
            {
                System.Data.DataTable roleTable = roles.Tables[0];
                if (roleTable.Rows.Count > 0)
                    authRoles = Convert.ToString(roleTable.Rows[0]["AuthorizedRoles"]);
            }
            // Only the first request fills the controls; on postback the values the user typed are
            // kept.
            if (!Page.IsPostBack)
            {
                if (itemId != 0)
                {
                    // The row shown here is the one holding author and creation date, which exist
                    // only for stored items.
                    TRline.Visible = true;
                    AnnouncementsDB _AnnouncementsDB = new AnnouncementsDB();
                    SqlDataReader dr = _AnnouncementsDB.GetSingleAnnouncement(itemId);
                    if (dr.Read())
                    {
                        TitleField.Text = (string)dr["Title"];
                        MoreLinkField.Text = (string)dr["MoreLink"];
                        DescriptionField.Text = (string)dr["Description"];
                        HtmlEditorWebControl1.Html = (string)dr["Description"];

                        DateTime _visibleTo;
                        DateTime _visibleFrom;
                        try
                        {
                            // A null ExpireDate makes the cast throw, and the catch falls back to
                            // the day before DateTime.MaxValue's date, i.e. 9999-12-30.
                            _visibleTo = ((DateTime)dr["ExpireDate"]).Date;

                            if (_visibleTo == DateTime.MaxValue)
                                _visibleTo = _visibleTo.AddDays(-1);
                        }
                        catch
                        {
                            _visibleTo = DateTime.MaxValue.Date.AddDays(-1);
                        }

                        DaySelectorVisibleTo.SelectedDate = new NullableDateTime(_visibleTo);

                        try
                        {
                            // A missing or null VisibleFrom falls back to today.
                            _visibleFrom = ((DateTime)dr["VisibleFrom"]).Date;
                        }
                        catch
                        {
                            _visibleFrom = DateTime.Today;
                        }

                        DaySelectorVisibleFrom.SelectedDate = new NullableDateTime(_visibleFrom);

                        CreatedBy.Text = "Autor: " + dr["Name"];
                        CreatedDate.Text = ((DateTime)dr["CreatedDate"]).ToShortDateString();
                        CategoryField.Text = dr["Category"].ToString();

                        // The record's own ModuleID replaces the id taken from the query string.
                        moduleId = int.Parse(dr["ModuleID"].ToString());

                        // The authorized save button is hidden only when roles are configured and
                        // the user belongs to none of them; an empty role list leaves it visible.
                        if (authRoles != null && authRoles != "" && !PortalSecurity.IsInRoles(authRoles))
                            authSaveButton.Visible = false;
                    }
                    dr.Close();
                }
                else
                {
                    if (authRoles != null && authRoles != "" && !PortalSecurity.IsInRoles(authRoles))
                        authSaveButton.Visible = false;

                    TRline.Visible = false;
                }
            }
            ActualCulture = Cultures.CurrentCultureInfo.Name;
        }


        private void SetDaySelectorVariables()
        {
            // An empty "to" date becomes 9999-12-30 at midnight. It is formatted with the current
            // culture's short date and parsed back, so both steps use the same format.
            if (!Functions.IsEmptyString(DaySelectorVisibleTo.Text))
                _visibleTo = DateTime.Parse(DaySelectorVisibleTo.Text);
            else
                _visibleTo = DateTime.Parse(DateTime.MaxValue.Date.AddDays(-1).ToShortDateString());

            // An empty "from" date becomes today at midnight, since the short date string drops
            // the time.
            if (!Functions.IsEmptyString(DaySelectorVisibleFrom.Text))
                _visibleFrom = DateTime.Parse(DaySelectorVisibleFrom.Text);
            else
                _visibleFrom = DateTime.Parse(DateTime.Now.ToShortDateString());



        }




        private void UpdateContent(string culture)
        {
            // Text comes from whichever editor Page_Load made visible, and the HTML editor wins
            // when the text box is hidden.
            string text = DescriptionField.Text;

            if (!DescriptionField.Visible)
                text = HtmlEditorWebControl1.Html;

            SetDaySelectorVariables();

            // itemId 0 adds a record, and any other value updates it. Both calls send the current
            // user's email, the title, the dates, the current culture name, the link, an empty
            // string and the category.
            if (itemId == 0)
                announcementDB.AddAnnouncement(moduleId, itemId, PortalSecurity.UserEmail, TitleField.Text, _visibleTo, text, Cultures.CurrentCultureInfo.Name, MoreLinkField.Text, string.Empty, CategoryField.Text, _visibleFrom);
            else
                announcementDB.UpdateAnnouncement(moduleId, itemId, PortalSecurity.UserEmail, TitleField.Text, _visibleTo, text, Cultures.CurrentCultureInfo.Name, MoreLinkField.Text, string.Empty, CategoryField.Text, _visibleFrom);

        }

        /// <summary>
        /// Returns "" when both dates parse and "from" is not after "to". Otherwise it returns
        /// messages ending in the two characters backslash and n, which the JavaScript alert shows
        /// as line breaks. Both parse errors are collected before returning. For example, from
        /// 10.5. and to 1.5. yields only the ordering message.
        /// </summary>
        private string ValidateDaySelectors()
        {
            NullableDateTime visTo = null;
            NullableDateTime visFrom = null;
            string dateTo;
            string dateFrom;

            string msg = string.Empty;
            try
            {
                dateTo = DaySelectorVisibleTo.Text;
                visTo = DateTimeFunctions.GetDateFromString(dateTo).ToIxleriaUniversalNullableDateTime();
            }
            catch
            {
                msg = @"- **Zobrazit do** musí být správné datum.\n";
            }

            try
            {
                dateFrom = DaySelectorVisibleFrom.Text;
                visFrom = DateTimeFunctions.GetDateFromString(dateFrom).ToIxleriaUniversalNullableDateTime();
            }
            catch
            {
                msg += @"- **Zobrazit od** musí být správné datum.\n";
            }


            if (msg != string.Empty)
                return msg;

            // The order check runs only when both dates are set, so one empty selector passes.
            if (!visFrom.IsNull && !visTo.IsNull && visFrom.GetDateTime > visTo.GetDateTime)
                msg += @"- **Zobrazit od** musí být menší než **Zobrazit do**.\n";

            return msg;
        }


        private void UpdateBtn_Click(object sender, EventArgs e)
        {
            // Date errors are reported before Page.IsValid is checked, so the custom validator's
            // result matters only once the dates are correct.
            string msg = ValidateDaySelectors();

            if (msg != string.Empty)
            {
                // The script is registered under the key "errors" and shows the collected messages
                // in a browser alert after the page reloads.
                Page.RegisterStartupScript("errors", "<script language='JavaScript'>alert('" + msg + "');</script>");
            }
            else
                if (Page.IsValid)
                {
                    UpdateContent(ActualCulture);
                    GoBack();
                }
        }

        private void authSaveButton_Click(object sender, EventArgs e)
        {
            string msg = ValidateDaySelectors();

            if (msg != string.Empty)
            {
                Page.RegisterStartupScript("errors", "<script language='JavaScript'>alert('" + msg + "');</script>");
            }
            else
            {
                // Follows the same steps as UpdateContent but passes the extra true argument to
                // the add and update calls.
                string text = DescriptionField.Text;

                if (!DescriptionField.Visible)
                    text = HtmlEditorWebControl1.Html;

                SetDaySelectorVariables();
                if (itemId == 0)
                    announcementDB.AddAnnouncement(moduleId, itemId, PortalSecurity.UserEmail, TitleField.Text, _visibleTo, text, Cultures.CurrentCultureInfo.Name, MoreLinkField.Text, string.Empty, true, CategoryField.Text, _visibleFrom);
                else
                    announcementDB.UpdateAnnouncement(moduleId, itemId, PortalSecurity.UserEmail, TitleField.Text, _visibleTo, text, Cultures.CurrentCultureInfo.Name, MoreLinkField.Text, string.Empty, true, CategoryField.Text, _visibleFrom);

                GoBack();
            }
        }

        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            // Only a stored item is deleted; a new, unsaved form just returns.
            if (itemId != 0)
            {
                AnnouncementsDB _AnnouncementsDB = new AnnouncementsDB();
                _AnnouncementsDB.DeleteAnnouncement(itemId);
            }
            GoBack();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            GoBack();
        }

        void CulturesClick(object source, RepeaterCommandEventArgs e)
        {

        }

        private void DaySelectorVisibleFrom_CalendarOpen(object sender, System.EventArgs e)
        {
            //close the 'calendarTo' calendar if open
            DaySelectorVisibleTo.CloseCalendar();
            //if no date has been selected, selected today's date as a default
            if (DaySelectorVisibleFrom.Text.Length == 0)
                DaySelectorVisibleFrom.SelectedDate = new NullableDateTime(DateTime.Now);
        }

        private void DaySelectorVisibleTo_CalendarOpen(object sender, System.EventArgs e)
        {
            //close the 'calendarFrom' calendar if open
            DaySelectorVisibleFrom.CloseCalendar();
            //if no date has been selected, selected today's date as a default
            if (DaySelectorVisibleTo.Text.Length == 0)
                DaySelectorVisibleTo.SelectedDate = new NullableDateTime(DateTime.Now);
        }

        /// <summary>
        /// Hooks Page_Init to this page's Init event so the handler wiring exists before Load
        /// fires.
        /// </summary>
        public EditAnnouncements()
        {
            Page.Init += new EventHandler(Page_Init);
        }

        /// <summary>
        /// InitializeComponent must run here, because it is what attaches Page_Load; the labels are
        /// then attached to their input controls.
        /// </summary>
        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
            DaySelectorVisibleFrom.AttachedLabel = LabelDaySelectorVisibleFrom;
            DaySelectorVisibleTo.AttachedLabel = LabelDaySelectorVisibleTo;
            TitleField.AttachedLabel = LabelTitleField;
            Cultures.CustomCultureClick += new RepeaterCommandEventHandler(CulturesClick);
        }


        /// <summary>
        /// Attaches the button, load and calendar handlers; the delete button is a portal control
        /// and raises ServerClick rather than Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.updateButton.Click += new EventHandler(this.UpdateBtn_Click);
            this.authSaveButton.Click += new EventHandler(this.authSaveButton_Click);
            this.cancelButton.Click += new EventHandler(this.CancelBtn_Click);
            this.deleteButton.ServerClick += new EventHandler(this.DeleteBtn_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.DaySelectorVisibleFrom.CalendarOpen += new EventHandler(this.DaySelectorVisibleFrom_CalendarOpen);
            this.DaySelectorVisibleTo.CalendarOpen += new EventHandler(this.DaySelectorVisibleTo_CalendarOpen);

        }
    }


}
