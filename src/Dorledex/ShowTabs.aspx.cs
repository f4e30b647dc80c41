/*
 * Builds a portal tab page during Init. After a role check it shows one of nine layout tables. It
 * then loads each module of the active tab into the matching pane of that layout, adding a module
 * only when roles, the user's subsystem assignments and the licence's named-user limit all allow
 * it. Derived pages can add modules by overriding InjectModules. A notice appears when no module
 * gets added, and each pre-render writes a log entry under the tab name.
 */
namespace Dorledex
{
  using System;
  using System.Data;
  using System.Runtime.CompilerServices;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.SessionState;
  using ASPNetPortal;

  public class ShowTabs : ASPNetPortal.Portal
  {
    protected System.Web.UI.HtmlControls.HtmlTable Layout1;
    protected System.Web.UI.HtmlControls.HtmlTable Layout2;
    protected System.Web.UI.HtmlControls.HtmlTable Layout3;
    protected System.Web.UI.HtmlControls.HtmlTable Layout4;
    protected System.Web.UI.HtmlControls.HtmlTable Layout5;
    protected System.Web.UI.HtmlControls.HtmlTable Layout6;
    protected System.Web.UI.HtmlControls.HtmlTable Layout7;
    protected System.Web.UI.HtmlControls.HtmlTable Layout8;
    protected System.Web.UI.HtmlControls.HtmlTable Layout9;

    protected System.Web.UI.HtmlControls.HtmlTableCell Layouts;
    protected System.Web.UI.HtmlControls.HtmlTableCell ContentPane1;

    protected System.Web.UI.HtmlControls.HtmlControl NoneModuleShowed;
    protected System.Web.UI.WebControls.Table mainTable;

    public ShowTabs()
    {
      // Page refers to this page itself, so Page_Init runs on the page's own Init event.
      Page.Init += new System.EventHandler(Page_Init);
    }
    
    
    protected virtual void InjectLinksTipModule(PortalSettings portalSettings, int moduleIdParam, string modulePath, System.Web.UI.WebControls.TableCell pane)
    {
         
    }

    /// <summary>
    /// Called in Page_Init after the layout is chosen and before the tab's modules are loaded; it
    /// is empty here, so derived pages add their own modules by overriding it.
    /// </summary>
    protected virtual void InjectModules(PortalSettings portalSettings)
    { 
    
    }

    /// <summary>
    /// Při  Init dojde vyčištění tabů v panelech. Je totiž nutné zohlednit rozsah práv uživatelů a jejich možných
    /// licencí. Proto se každý layout vyplňuje dynamicky.
    /// </summary>
    private void Page_Init(object sender, EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();

      // Runs before any module is loaded.
      CulturesDB.SetCultureInfoFromSession();
      
      // PortalSettings must already be in the request's Items; its ActiveTab decides the layout,
      // the roles and the modules.
      PortalSettings portalSettings = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];
      int LayoutSettings = portalSettings.ActiveTab.Layout; // Nastavení layoutu a zobrazení odpovídajícího Layoutu na formuláři: (1-9)

      // Users outside the tab's authorized roles are redirected before any layout work.
      if (!PortalSecurity.IsInRoles(portalSettings.ActiveTab.AuthorizedRoles))
        ASPNetPortal.AccessDeniedPage.Redirect();

      // All nine tables are hidden so that only the one matching the tab's layout number is shown.
      Layout1.Visible = false;
      Layout2.Visible = false;
      Layout3.Visible = false;
      Layout4.Visible = false;
      Layout5.Visible = false;
      Layout6.Visible = false;
      Layout7.Visible = false;
      Layout8.Visible = false;
      Layout9.Visible = false;

      bool loggedSubsystem = false;
      bool userLogin = false;
      bool licensed = false;

      // A layout number with no matching LayoutN control makes FindControl return null, and this
      // line then throws.
      FindControl("Layout" + LayoutSettings).Visible = true;

      InjectModules(portalSettings);

      if (portalSettings.ActiveTab.Modules.Count > 0)
      {
        Talteria.CRM.Core.Licensing.Subsystem[] allowedSubSystems = base.portalBase.License.AllowedSubSystems;

        //Předplní dvě tabulky s dovolenými subsystémy broswáze(licence)
        DataTable userSubsytems; 
        // The user's subsystem table is cached in Context.Items for the rest of this request, so
        // it is queried once per request.
        if (Context.Items["LoggedUserSubsystems"] == null)
        {
          userSubsytems = Talteria.CRM.Core.Licensing.LicenseDB.GetUserSubsystems(PortalSecurity.UserId);
          Context.Items["LoggedUserSubsystems"] = userSubsytems;
        }
        else
          userSubsytems = (DataTable)Context.Items["LoggedUserSubsystems"];

        DataTable usersAllowedSubsytems = new Talteria.CRM.Core.Licensing.LicenseDB().GetSubsystemsLicencesCount(); 

        bool showAnyModule = false;

        foreach (ModuleSettings MySettings in portalSettings.ActiveTab.Modules)
        {
          // some modules are allowed only for CRM.Net licence
          if (!Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRM_NET && Components.Functions.IsOnlyForCRMNet(MySettings)) 
            continue;

          // The pane is looked up by pane name plus layout number, so ContentPane with layout 1
          // finds ContentPane1; if no pane is found, the module is skipped entirely.
          System.Web.UI.Control ctlToInjectModule = FindControl(MySettings.PaneName + LayoutSettings);

          if (ctlToInjectModule != null)
            {
                {
                    // The module is loaded and configured before the access checks, even if it
                    // ends up not being added.
                    PortalModuleControl portalModule = (PortalModuleControl)TemplateControl.LoadControl(MySettings.DesktopSrc);
                    portalModule.PortalId = portalSettings.PortalId;
                    portalModule.ModuleConfiguration = MySettings;
                    portalModule.ShowTitleIfRight();

                    // Both the module definition's roles and the module instance's roles must
                    // match.
                    if (PortalSecurity.IsInRoles(portalModule.ModuleConfiguration.ModuleDefinitionAuthorizedAccessRoles) && PortalSecurity.IsInRoles(portalModule.ModuleConfiguration.AuthorizedAccessRoles))
                    {
                        // Flags are reset for each module, so a match from an earlier module never
                        // carries over.
                        loggedSubsystem = false;
                        userLogin = false;
                        licensed = false;

                        // userLogin is set when the module's subsystem appears in the first column
                        // of the user's subsystem rows.
                        foreach (DataRow userSubsytem in userSubsytems.Rows)
                            if (userSubsytem[0].ToString() == portalModule.SubsystemId) userLogin = true;

                        foreach (Talteria.CRM.Core.Licensing.Subsystem subsystem in allowedSubSystems)
                        {
                            if (subsystem.Id == portalModule.SubsystemId) loggedSubsystem = true;
                            // licensed requires the number of users in that subsystem to be at
                            // most its named-user limit: 5 users with NamedUsers 5 pass, 6 do not.
                            if (subsystem.Id == portalModule.SubsystemId && Talteria.CRM.Core.Licensing.License.CountUsersInSubsystem(subsystem.Id) <= subsystem.NamedUsers) licensed = true;
                        }

                        // The module is added only when the licence has its subsystem, the user is
                        // assigned to it and the named-user limit holds.
                        if (loggedSubsystem)
                            if (userLogin)
                                if (licensed)
                                {
                                    showAnyModule = true;
                                    ctlToInjectModule.Controls.Add(portalModule);
                                }
                    }
                }

                // A line break is added to the found pane for each module, whether or not the
                // module was added.
                ctlToInjectModule.Controls.Add(new LiteralControl("<br>"));
            }
        }
          
        // With no modules on the tab the whole block is skipped, and NoneModuleShowed keeps the
        // visibility set in markup.
        if (!showAnyModule && portalSettings.ActiveTab.Modules.Count > 0)
          NoneModuleShowed.Visible = true;
        else
          NoneModuleShowed.Visible = false;
      }
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      // After the base pre-render, each request of this page writes a log entry under the active
      // tab's name.
      ASPNetPortal.Components.IISLog newLog = new ASPNetPortal.Components.IISLog();
      PortalSettings ps = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

      newLog.CreateIISLog(ps.ActiveTab.TabName);
    }
    #region Web Form Designer generated code
    
    /// <summary>
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {   
    
    }

    protected override void Render(HtmlTextWriter writer)
    {
        base.Render(writer);
    }

    #endregion
  }
}
