/*
 * Controls a navigation module. On load it reads feature switches from app settings and the user's
 * display name. Before render it shows or hides each menu according to the user's roles and the
 * licensed subsystems. When the feedback subsystem is licensed it resolves an email template,
 * falling back to a default file, and it always registers a script that opens the feedback window.
 * The eight tab-strip descriptors are built once per instance, and the logged user is fetched once
 * and reused by TaskListSettings and the template lookup. Date, licence-expiry and day-count text
 * helpers round it off.
 */
namespace ASPNetPortal
{
  using System;
  using System.Drawing.Text;
  using System.Collections;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.IO;
  using Ixleria.Torlafen.Activities.Web;
  using TALTERIA.CRM.Core.Exceptions.Common;

  public abstract class FirmsNavigation : PortalModuleControl
  {
    /// <summary>
    /// Left empty unless OnPreRender finds the feedback subsystem licensed; it then holds the
    /// user's template path or the default one.
    /// </summary>
    public string emailTemplateURL = string.Empty;

    protected System.Web.UI.WebControls.Label LblLoggedUserFriedlyName;

    protected System.Web.UI.Control MenuSEP;
    protected System.Web.UI.Control MenuCallCentrumCampaignsWork;
    protected System.Web.UI.Control MenuCallCentrumAdministration;
    protected System.Web.UI.Control MenuActivitiesAdministration;
    protected System.Web.UI.Control MenuFirmsAdministration;
    protected System.Web.UI.Control MenuMoneyS3; 
    protected System.Web.UI.Control MenuAbra; 
    protected System.Web.UI.Control MenuResearchesPharma;
    protected System.Web.UI.Control MenuCampaignsAdministration;
    protected System.Web.UI.Control MenuSEPAdministration;
    protected System.Web.UI.Control MenuWorkFlowAdministration;

    protected Ixleria.Torlafen.Activities.Web.ToDoList ToDoListHomeTab;

    /// <summary>
    /// Set in Page_Load as the inverse of the ShowPersonPositionAsText app setting.
    /// </summary>
    public bool ShowPositionTypeAdministration = false;
    protected string URLToSEPUserList=string.Empty;
    protected string URLToSEPAdminList=string.Empty;
    
    /// <summary>
    /// Filled in Page_Load from app settings; TabStrips and OnPreRender both combine it with the
    /// PharmaResearches licence, and it stays false until Page_Load runs.
    /// </summary>
    protected bool PharmaResearchesAllowed;
    /// <summary>
    /// Backing field for TaskListSettings; the getter overwrites it from the logged user on every
    /// read.
    /// </summary>
    private int _taskListSettings;

    private void Page_Load(object sender, System.EventArgs e)
    {
      // A hidden control skips all setup, so the label and the flags keep their defaults.
      if (!Visible) return;
      
      PharmaResearchesAllowed = Functions.GetBooleanFromAppSettings("PharmaResearchesAllowed");
      ShowPositionTypeAdministration = !Functions.GetBooleanFromAppSettings("ShowPersonPositionAsText");
      URLToSEPUserList = Functions.GetStringFromAppSettings("SEPSummaryForUserURL");
      URLToSEPAdminList = Functions.GetStringFromAppSettings("SEPSummaryForAdminURL");
      LblLoggedUserFriedlyName.Text = PortalSecurity.UserFriendlyName;

      ToDoListHomeTab.ActivityListBase.Lister.SpecialFunctionsVisible = false;
    }

    protected override void OnPreRender(EventArgs e)
    {
      // The same guard as in Page_Load; returning here also skips base.OnPreRender at the end.
      if (!Visible) return;

      bool isUserAdmin = PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins);
      // True for any of the three call-centre roles or for a portal admin; it drives the
      // campaigns-work menu.
      bool isUserCCAdmin = PortalSecurity.IsInRole(PortalSecurity.EnumRoles.CCAdmins) || PortalSecurity.IsInRole(PortalSecurity.EnumRoles.CCSupervisors) || PortalSecurity.IsInRole(PortalSecurity.EnumRoles.CCOperators) || isUserAdmin;
      // Narrower than the flag above: only call-centre admins and portal admins, used for the
      // call-centre administration menu.
      bool isUserCallCentrumAllowed = PortalSecurity.IsInRole(PortalSecurity.EnumRoles.CCAdmins) || isUserAdmin;
      // These flags come from the current licence, not from the user, so they are the same for
      // every user.
      bool isUserCCAllowed = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.CallCenter);
      bool isUserS3Allowed = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.Money);
      bool isUserS4Allowed = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.Abra);
      bool isUserSEPAllowed = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.SEP);
      bool isPharmaResearchesAllowed = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.PharmaResearches);
        bool isUserFeedBackAllowedPcOCR = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.FeedBackToPodnikaniCZ);
                                      
      // Administration menus follow the Admins role alone.
      MenuActivitiesAdministration.Visible = isUserAdmin;
      MenuFirmsAdministration.Visible = isUserAdmin;
      MenuMoneyS3.Visible = isUserAdmin;
      MenuCampaignsAdministration.Visible = isUserAdmin;
      MenuSEPAdministration.Visible = isUserAdmin;
      MenuWorkFlowAdministration.Visible = isUserAdmin;

      MenuCallCentrumCampaignsWork.Visible = isUserCCAdmin;
      MenuCallCentrumAdministration.Visible = isUserCallCentrumAllowed;
      // The licence overrides the roles: without the CallCenter subsystem both call-centre menus
      // are hidden, even for admins.
      if (!isUserCCAllowed)
      {
        MenuCallCentrumCampaignsWork.Visible = false;
        MenuCallCentrumAdministration.Visible = false;
      }

      MenuAbra.Visible = isUserS4Allowed;
      // This licence-based value replaces the Admins-based value given to MenuMoneyS3 above,
      // because it is assigned later.
      MenuMoneyS3.Visible = isUserS3Allowed;
      MenuSEP.Visible = isUserSEPAllowed;
      // Needs both the licence and the PharmaResearchesAllowed setting read in Page_Load.
      MenuResearchesPharma.Visible = isPharmaResearchesAllowed && PharmaResearchesAllowed;

      #region aby nepadala aplikace kvůli šabloně

      if (isUserFeedBackAllowedPcOCR)
      {
          // The user's own template is used as given; only an empty value falls back to the
          // default below.
          emailTemplateURL = LoggedUser.EmailTemplateURL;
            
          if (Functions.IsEmptyString(emailTemplateURL))
            {
                string defaultTemplateDirectory = this.Server.MapPath("~/uploads/EmailTemplates/");
                
                // Creates the upload folder if it is missing, but never the template file itself.
                if (!Directory.Exists(defaultTemplateDirectory))
                    Directory.CreateDirectory(Path.GetDirectoryName(defaultTemplateDirectory));

                emailTemplateURL = "~/uploads/EmailTemplates/EmailTemplate_default.oft";

                // If the default file is absent, the exception propagates out of OnPreRender and
                // the page does not render.
                if (!File.Exists(Server.MapPath(emailTemplateURL)))
              throw new DefaultEmailTemplateNotCreatedException("Šablona nenalezena.");
            }
        }
        #endregion

        #region regis send feedback window

        // The window is centred on the screen: with a 1280x1024 screen, left = (1280 - 630) / 2 =
        // 325 and top = (1024 - 470) / 2 = 277. The URL is built from Functions.GetCurrentFullURL
        // while this page renders.
        String scriptWindowFeedback = @"
      <script>
        function openFeedbackWin()
        {
          var width = 630;
          var height = 470;
          var left = (screen.width - width) / 2;
          var top = (screen.height - height) / 2;
          
          window.open('"+Functions.GetCurrentFullURL+@"/SendFeedback.aspx','newwin','width='+width+',height='+height+',left='+left+',top='+top,'')
        }
      </script>
      ";

      // Registered under the key feedback, so a second registration with that key on the same page
      // is ignored.
      Page.RegisterClientScriptBlock("feedback", scriptWindowFeedback);
      #endregion 
      
      // Called last, after every menu's visibility is final.
      base.OnPreRender(e);
    }

    public FirmsNavigation()
    {
      // Init runs Page_Init, which wires Page_Load through InitializeComponent; without this
      // subscription Page_Load never fires.
      Init += new System.EventHandler(Page_Init);
    }

    /// <summary>
    /// -1 is the default when no secondary tab is set; SecTabIdLevel2 defaults to 0.
    /// </summary>
    protected int _SecTabId = -1;
    protected int _SecTabIdLevel2 = 0;

    private Talteria.CRM.Core.Entities.User _loggedUser;

    /// <summary>
    /// Cache for TabStrips; null means the array has not been built yet.
    /// </summary>
    private TabStripDetails[] _TabStrips = null;
    public TabStripDetails[] TabStrips
    {
      get
      {
        // Built once per control instance; later changes to the licence or the settings do not
        // alter the cached array.
        if (_TabStrips != null)
          return _TabStrips;

        // Tab names are keyed by the configured default culture, not by the request's culture.
        string CurrentCulture = Functions.GetStringFromAppSettings("DefaultCulture");
        TabStripDetails tabActivities = new TabStripDetails();

        tabActivities.TabNames[CurrentCulture] = @_["NAVIGATION_TOOLTIP_Activities"];
        tabActivities.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Calendar);
        tabActivities.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/kalendar_small.gif";
        tabActivities.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/kalendar2_small.gif";

        TabStripDetails tabContacts = new TabStripDetails();
        tabContacts.TabNames[CurrentCulture] = @_["NAVIGATION_TOOLTIP_Contacts"];
        Guid lastContact = Ixleria.Torlafen.Contacts.DataLayer.ContactsDB.GetLastContact();
        tabContacts.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Business);
        tabContacts.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/klienti_small.gif";
        tabContacts.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/klienti2_small.gif";

        TabStripDetails tabCampaigns = new TabStripDetails();

        tabCampaigns.TabNames[CurrentCulture] = @_["NAVIGATION_TOOLTIP_Campaigns"];
        tabCampaigns.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Campaigns);
        // Activities and Contacts are the only tabs left enabled; every later tab is marked
        // Disabled.
        tabCampaigns.Disabled = true;
        tabCampaigns.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/kampane_small.gif";
        tabCampaigns.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/kampane2_small.gif";

        TabStripDetails tabReports = new TabStripDetails();

        tabReports.TabNames[CurrentCulture] = @_["NAVIGATION_TOOLTIP_Reports"];
        tabReports.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Reports);
        tabReports.Disabled = true;
        tabReports.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/reporty_small.gif";
        tabReports.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/reporty2_small.gif"; 
           
        TabStripDetails tabProjects = new TabStripDetails();

        tabProjects.TabNames[CurrentCulture] = @_["NAVIGATION_TOOLTIP_Projects"];
        tabProjects.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Reports);
        tabProjects.Disabled = true;
        tabProjects.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/project_small.gif";
        tabProjects.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/project2_small.gif";
        // This tab and the next three are shown only when their subsystem is licensed.
        tabProjects.Visible = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.SEP);

        TabStripDetails tabStock = new TabStripDetails();

        tabStock.TabNames[CurrentCulture] = "Sklad";
        tabStock.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Reports);
        tabStock.Disabled = true;
        tabStock.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/project_small.gif";
        tabStock.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/project2_small.gif";
        tabStock.Visible = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.Stock);

        TabStripDetails tabWorkFlow = new TabStripDetails();

        tabWorkFlow.TabNames[CurrentCulture] = "Workflow";
        tabWorkFlow.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Reports);
        tabWorkFlow.Disabled = true;
        tabWorkFlow.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/workflow_small.gif";
        tabWorkFlow.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/workflow2_small.gif";
        tabWorkFlow.Visible = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.WorkFlow);

        TabStripDetails tabResearches = new TabStripDetails();

        tabResearches.TabNames[CurrentCulture] = "Průzkumy";
        tabResearches.StyleModifier = PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.Reports);
        tabResearches.Disabled = true;
        tabResearches.ImageSelected = Dorledex.Functions.GetCurrentImagesFolder + "/project_small.gif";
        tabResearches.ImageUnSelected = Dorledex.Functions.GetCurrentImagesFolder + "/project2_small.gif";
        // Also depends on PharmaResearchesAllowed, so reading TabStrips before Page_Load caches
        // this tab as hidden.
        tabResearches.Visible = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.PharmaResearches) && PharmaResearchesAllowed;

        // The order of adding here is the order of the resulting array: Activities, Contacts,
        // Campaigns, Reports, Projects, Stock, Workflow, Researches.
        var tabs = new ArrayList();
        tabs.Add(tabActivities);
        tabs.Add(tabContacts);
        tabs.Add(tabCampaigns);
        tabs.Add(tabReports);
        tabs.Add(tabProjects);
        tabs.Add(tabStock);
        tabs.Add(tabWorkFlow);
        tabs.Add(tabResearches);

        _TabStrips = (TabStripDetails[])tabs.ToArray(typeof(TabStripDetails));
        
        return _TabStrips;
      }
    }

    public int NumberOfVisibleTab
    {
      get
      {
        int counter = 0;
        // Reading TabStrips builds and caches the array if needed; only entries with Visible set
        // are counted.
        for (int i = 0; i < TabStrips.Length; i++)
          if (TabStrips[i].Visible) counter++;

        return counter;
      }
    }

    public int SecTabId { get { return _SecTabId; } set { _SecTabId = value; } }
    public int SecTabIdLevel2 { get { return _SecTabIdLevel2; } set { _SecTabIdLevel2 = value; } }

    public int TaskListSettings
    {
      get
      {
        // Each read reloads the value from the logged user, replacing whatever the setter stored.
        _taskListSettings = LoggedUser.TaskListSettings;
        return _taskListSettings;
      }
      set { _taskListSettings = value; }
    }

    private Talteria.CRM.Core.Entities.User LoggedUser
    {
      get
      {
        // Cached per control instance, so the user is loaded at most once as long as the lookup
        // returns a non-null user.
        if (_loggedUser != null)
          return _loggedUser;

        _loggedUser = Talteria.CRM.Core.Services.UserServices.GetUserById(PortalSecurity.UserId);

        return _loggedUser;
      }
    }

    // DATES ---------------------------------------------------------------
    /// <summary>Returns required day of week as string. Allow values: CurrentWeekFrom, CurrentWeekTo, PreviousWeekFrom, PreviousWeekTo, CurrentMonthFrom, CurrentMonthTo.</summary>
    /// <param name="day">Required day of week as string. Allow values: CurrentWeekFrom, CurrentWeekTo, PreviousWeekFrom, PreviousWeekTo, CurrentMonthFrom, CurrentMonthTo.</param>
    /// <returns>Return required weekday as string.</returns>
    public string GetDateString(string day)
    {
      // Every case works from today; an unrecognised value matches no case and today itself is
      // returned.
      DateTime date = DateTime.Today;
      int differenceOfDays = 0;

      switch (day)
      {
        case "CurrentWeekFrom":
          differenceOfDays = (int)DateTime.Today.DayOfWeek;
          // Weeks start on Monday. DayOfWeek counts Sunday as 0, so Sunday becomes 7, and
          // subtracting 1 and negating gives the step back to Monday: Wednesday (3) gives -2,
          // Sunday gives -6.
          differenceOfDays = ((differenceOfDays == 0 ? 7 : differenceOfDays) - 1) * -1;
          date = DateTime.Today.AddDays(differenceOfDays);
          break;
        case "CurrentWeekTo":
          differenceOfDays = (int)DateTime.Today.DayOfWeek;
          differenceOfDays = ((differenceOfDays == 0 ? 7 : differenceOfDays) - 1) * -1;
          // Monday plus six days is the Sunday that closes the week.
          date = DateTime.Today.AddDays(differenceOfDays).AddDays(6);
          break;
        case "PreviousWeekFrom":
          differenceOfDays = (int)DateTime.Today.DayOfWeek;
          differenceOfDays = ((differenceOfDays == 0 ? 7 : differenceOfDays) - 1) * -1;
          // The same Monday, moved back seven days.
          date = DateTime.Today.AddDays(differenceOfDays).AddDays(-7);
          break;
        case "PreviousWeekTo":
          differenceOfDays = (int)DateTime.Today.DayOfWeek;
          differenceOfDays = ((differenceOfDays == 0 ? 7 : differenceOfDays) - 1) * -1;
          date = DateTime.Today.AddDays(differenceOfDays).AddDays(-7).AddDays(6);
          break;
        case "CurrentMonthFrom":
          date = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
          break;
        case "CurrentMonthTo":
          // The first day of the next month minus one day, so a 31-day month ends on 31 and
          // February in a leap year ends on 29.
          date = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);
          break;
      }
      
      // Parts are not zero-padded: the fifth of March comes out as year-3-5.
      return string.Format("{0}-{1}-{2}", date.Year.ToString(), date.Month.ToString(), date.Day.ToString());
    }

    public int GetDaysToLicenseExpiration()
    {
      // TimeSpan.Days keeps whole days only; a licence expiring today gives 0, and an expired one
      // gives a negative count.
      TimeSpan expireTime = Talteria.CRM.Core.Licensing.License.CurrentLicence.ExpireDate.Subtract(DateTime.Today);
      return expireTime.Days;
    }

    public string GetDaysText(int days)
    {
      string message = days.ToString();
      
      // Only 1 takes the first form and 2 to 4 take the second; 0, negatives and 5 or more all
      // take the third, so 3 gives 3 followed by DaysText2-4.
      if (days == 1)
        message = message + " " + @_["DaysText1"]; //den
      else if(days > 1 && days < 5)
        message = message + " " +@_["DaysText2-4"]; //dny
      else
        message = message + " " + @_["DaysText5"]; //dní
      
      return message;
    }

    #region Web Form Designer generated code
    private void Page_Init(object sender, EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
    }
    
    /// <summary>
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
  }
}
