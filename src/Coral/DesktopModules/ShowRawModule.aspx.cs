/*
 * Renders one portal module by itself, picked by the moduleId query parameter, inside a bare page.
 * Modules with a cache time of zero are loaded directly from their control source. They also get
 * their own writable properties set from request parameters. Other modules are wrapped in a cached
 * control and get no parameter binding. In both cases the module is added only when the user
 * passes the role check for its tab and the role check for its module definition. Otherwise an
 * access-denied row or a module-not-found row is shown.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ASPNetPortal;
using Dorledex;

namespace Coral.DesktopModules {
  public class ShowRawModule : ASPNetPortal.Portal {

    protected System.Web.UI.HtmlControls.HtmlTableCell Content;
    protected System.Web.UI.WebControls.TableRow TableRowModuleNotFound;
    protected System.Web.UI.WebControls.TableRow AccessDenied;
    protected System.Web.UI.HtmlControls.HtmlTableCell ModuleHeader;

    private int ModuleId = -1;

    /// <summary>
    /// A missing, non-numeric or out-of-range id becomes -1. For example " 42 " gives 42, while
    /// "abc" and "99999999999" both give -1.
    /// </summary>
    private int GetModuleId() {
      string id = Request.QueryString["moduleId"];
      if (id == null)
        return -1;

      id = id.Trim();
      try {
        return Convert.ToInt32(id);
      }
      catch (FormatException) {
        return -1;
      }
      catch (OverflowException) {
        return -1;
      }
    }

    /// <summary>
    /// Allows only properties with a public setter that are declared on a subclass of
    /// PortalModuleControl. Properties inherited from PortalModuleControl itself, such as PortalId,
    /// cannot be set from the request.
    /// </summary>
    private static bool IsModuleOwnProperty(PropertyInfo prop) {
      Type declaringType = prop.DeclaringType;
      return declaringType != null
        && declaringType != typeof(PortalModuleControl)
        && typeof(PortalModuleControl).IsAssignableFrom(declaringType)
        && prop.GetSetMethod() != null;
    }

    private void Page_Load(object sender, EventArgs e) {
      ModuleId = GetModuleId();
      ModuleSettingsWithPortal mod = PortalSettings.GetModuleByIdWithPortal(ModuleId);
      PortalSettings ps = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

      if (mod != null) {

        // A cache time of zero means the control is loaded and configured on this request.
        if (mod.CacheTime == 0) {
          PortalModuleControl portalModule;

          // Load the desktop module control indicated in the configuration settings
          try {
            portalModule = (PortalModuleControl)
            Page.LoadControl(mod.DesktopSrc);

            portalModule.PortalId = mod.PortalId;
            portalModule.ModuleConfiguration = mod;

            // Create a default Title module control if the control doesn't already exist
            if (portalModule.Title1 == null)
              portalModule.Title1 = (ASPNetPortal.DesktopModuleTitle)
                Page.LoadControl("~/DesktopModuleTitle.ascx");
            // ShowTitleIfRight runs after a title control is assured, so a title always exists for
            // it to act on.
            portalModule.ShowTitleIfRight();
            if (portalModule.Title1 != null) portalModule.Title1.TitleStyle = "SubHeadContent";

            // Request.Params merges query string, form, cookie and server variables. A key that
            // matches a property name by exact case therefore sets that property.
            string[] allKeys = Request.Params.AllKeys;
            Type modType = portalModule.GetType();
            foreach (string key in allKeys) {
              PropertyInfo prop = modType.GetProperty(key);
              if (prop != null && prop.CanWrite && IsModuleOwnProperty(prop)) {
                Type t = prop.PropertyType;
                // The string is converted to the property's type. A value that cannot be converted
                // throws, and the catch below then shows the module-not-found row.
                object value = Convert.ChangeType(Request.Params[key], t);
                prop.SetValue(portalModule, value, null);
              }
            }


            // Both checks must pass: first the roles for the module's tab, then the roles for its
            // module definition.
            string tabAccessRoles = Dorledex.PortalSecurity.GetTabAccessAuthorizedRoles(mod.TabId);


            if (ASPNetPortal.PortalSecurity.IsInRoles(tabAccessRoles)) {
              int moduleDefId = portalModule.ModuleConfiguration.ModuleDefId;
              string permissionRoles = Dorledex.PortalSecurity.GetModuleDefinitionAccessPermissionRoles(moduleDefId);
              if (ASPNetPortal.PortalSecurity.IsInRoles(permissionRoles))
                Content.Controls.Add(portalModule);
              else {
                AccessDenied.Visible = true;
              }
            } else {
              AccessDenied.Visible = true;
            }
          }
          catch (Exception) {
            // Error
            TableRowModuleNotFound.Visible = true;
          }
        } else {
          // Wrap the module with cache
          CachedPortalModuleControl portalModule;
          // The wrapper gets the same portal id and configuration, but no request parameter
          // binding.
          portalModule = new CachedPortalModuleControl();

          portalModule.PortalId = mod.PortalId;
          portalModule.ModuleConfiguration = mod;

          string tabAccessRoles = Dorledex.PortalSecurity.GetTabAccessAuthorizedRoles(mod.TabId);


          if (ASPNetPortal.PortalSecurity.IsInRoles(tabAccessRoles)) {
            int moduleDefId = portalModule.ModuleConfiguration.ModuleDefId;
            string permissionRoles = Dorledex.PortalSecurity.GetModuleDefinitionAccessPermissionRoles(moduleDefId);
            if (ASPNetPortal.PortalSecurity.IsInRoles(permissionRoles))
              Content.Controls.Add(portalModule);
            else {
              AccessDenied.Visible = true;
            }
          } else {
            AccessDenied.Visible = true;
          }

        }
      } else {
        // Also reached when the id was -1 and no module was found for it.
        TableRowModuleNotFound.Visible = true;
      }
    }

    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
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
    private void InitializeComponent() {
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
  }
}
