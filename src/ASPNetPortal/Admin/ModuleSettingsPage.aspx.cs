using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.Mail;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal.Components;
using ASPNetPortal.Components.UserControls;
using Dorledex;

namespace ASPNetPortal.Admin
{
  public class ModuleSettingsPage : AdminWebPage
  {
    /// <summary>
    /// Label containing the module title.
    /// </summary>
    protected Label LabelModuleTitle;
    protected TextBox cacheTime;
    
    /// <summary>
    /// Checkbox list for selecting roles with module instance rights to edit the module.
    /// </summary>
    protected CheckBoxList authEditRoles;
    
    /// <summary>
    /// Checkbox list for selecting module type access roles with certain module instance roles.
    /// </summary>
    protected CheckBoxList authRoles;
    protected CheckBox showMobile;
    protected CheckBox CheckboxShowModuleTitle;
    
    /// <summary>
    /// Checkbox used to set if all records or only a certain number will be shown by the data driven modules.
    /// </summary>
    protected CheckBox CheckBoxAllRecords;
    
    /// <summary>
    /// Field used to specify the module instance record count in the data driven modules.
    /// </summary>
    protected TextBox TextBoxRecordsNumber;
    
    /// <summary>
    /// Control used to specify the roles that will have rights to work with module instance.
    /// </summary>
    protected CheckBoxList ModuleInstanceAccessAuthorizeRoles;
    protected Label moduleType;
    protected LinkButton ApplyButton;
    protected LinkButton cancelBtn;
    
    /// <summary>
    /// Control used to inform the user about wrongly setted role rights.
    /// </summary>
    protected CustomValidator PermissionConflictsCustomValidator;
    
    /// <summary>
    /// The button to event gets fired to reset to default module permission settings.
    /// </summary>
    protected LinkButton AutoRepairRightsLinkButton;
    protected Repeater repNames;
    
    /// <summary>
    /// Enclosing row of HMTML table showing documents.
    /// </summary>
    protected HtmlTableRow DocumentsFolderTableRow;
    
    /// <summary>
    /// Range validator used when data driven module instance record count is specified.
    /// </summary>
    protected RangeValidator RangeValidatorForRecNumber;
    
    /// <summary>
    /// Row used when a module instance record count will be specified in the data driven modules.
    /// </summary>
    protected HtmlTableRow disabledRowRecNumber;
    
    /// <summary>
    /// Row used when the data driven module instance record count is not specified.
    /// </summary>
    protected HtmlTableRow disabledRow;
    
    /// <summary>
    /// Database method to be used in AdminWebPage base.
    /// </summary>
    protected AdminDB admin = new AdminDB();
    
    /// <summary>
    /// Stores the current Module ID
    /// </summary>
    private int moduleId = 0; // Identifies the module which settings will be modified.
    private int tabId = 0; // Specifies the tab identifier in which this module is placed.
    
    /// <summary>
    /// List containing all error strings after page validation.
    /// </summary>
    private ArrayList errorMessages = new ArrayList();
    
    /// <summary>
    /// List of hashtable collections describing all conflicts in the module's rights.
    /// </summary>
    private ArrayList permissionConflictsHastableCollection = new ArrayList();
    
    /// <summary>
    /// Overrides the parent abstract method to return the module instance identifier needed for the base class functionality.
    /// </summary>
    /// <returns>The current module instance identifier.</returns>
    protected override int GetModuleInstanceId()
    {
      // Throws if "Mid" is missing or not a number; the base class needs a valid id to check
      // rights.
      this.moduleId = Int32.Parse(Request.Params["Mid"]);		
      return moduleId;
    }

    /// <summary>
    /// Gets the module access identifier from database using the current module instance identifier.
    /// </summary>
    /// <returns>Module access identifier.</returns>
    protected override int GetAccessModuleId()
    {
      return PortalSecurity.GetModuleDefIdByInstanceId(GetModuleInstanceId());
    }

    /// <summary>
    /// Overrides the abstract method to get the tab access managing roles.
    /// </summary>
    protected override string GetTabManagingRoles()
    {
      // Throws if "tabid" is missing or not a number.
      return PortalSecurity.GetTabAuthorizedManagers(Int32.Parse(Request.Params["tabid"]));
    }	

    /// <summary>
    /// Sets custom rights settings.
    /// </summary>
    protected virtual void SetCustomRightsSettings() //WYSIWYG
    {}

    public static void Redirect(int mid)
    {
      Portal.Redirect(typeof(ModuleSettingsPage), new String[] { "mid", mid.ToString()});
    }

    /// <summary>
    /// Actualize the common module settings.
    /// </summary>
    public void UpdateModuleSettings()
    {
      // A record count is stored only when all records is unchecked and a number was typed;
      // otherwise only recordNumber is removed and the module's other settings are kept.
      if((!CheckBoxAllRecords.Checked) && (!Functions.IsEmptyString(this.TextBoxRecordsNumber.Text)))
      {
        //Setting module type settings.
        admin.UpdateModuleSetting(moduleId, "recordNumber", this.TextBoxRecordsNumber.Text.Trim());
      }
      else
      {
        //If all records is checked we will remove previous record count if any.
        Hashtable moduleSettings = PortalSettings.GetModuleSettings(moduleId);
        admin.DeleteModuleSettings(moduleId);
        foreach (DictionaryEntry entry in moduleSettings)
        {
          if (Convert.ToString(entry.Key) != "recordNumber")
            admin.UpdateModuleSetting(moduleId, Convert.ToString(entry.Key), Convert.ToString(entry.Value));
        }
      }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
      // Obtain ModuleID from querystring         
      if (Request.Params["mid"]!=null)
        this.moduleId = Int32.Parse(Request.Params["mid"]);
      // Ottain TabId from querystring
      if (Request.Params["tabid"] != null)
        this.tabId = Int32.Parse(Request.Params["tabid"]);

      // A missing friendlyname throws in strict mode; otherwise the placeholder "notvalid" is
      // stored so later reads of ViewState still find a value.
      if (Request.Params["friendlyname"] != null)
        ViewState["friendlyname"] = Request.Params["friendlyname"];
      else
      {
        if (Dorledex.Functions.IsStrict)
          throw new Exception("QueryString parameter \"friendlyname\" is missing.");
        ViewState["friendlyname"] = "notvalid";
      }

      // Cultures are bound only once; on postback the repeater is rebuilt from ViewState, so the
      // title boxes keep the posted text.
      if (!Page.IsPostBack)
      {
        //Bind the repeater with cultures.
        CulturesDB cdb = new CulturesDB();

        repNames.DataSource = cdb.GetCultures();
        repNames.DataBind();
      }

      ModuleSettings settings = GetModule();

      if (settings != null)
      {
        PortalModuleControl portalModule = (PortalModuleControl)Page.LoadControl(settings.DesktopSrc);
      }

      // Propojeni LabelEdit s asociovanym Labelem.
      foreach (RepeaterItem ri in repNames.Items)
      {
        LabelEdit le = (LabelEdit)ri.FindControl("moduleTitle");
        le.AttachedLabel = (Label)ri.FindControl("lblEdit");
        ((Label)ri.FindControl("lblEdit")).Attributes["style"] = "display:none";

      }
    }


    protected override void OnPreRender(EventArgs e)
    {
      RegisterPermissionSettingsChangedScript();

      // Binding only on the first request keeps posted-back user input from being overwritten by
      // stored values.
      if(!IsPostBack)
        BindData();

      // Propojeni LabelEdit s asociovanym Labelem.
      foreach (RepeaterItem ri in repNames.Items)
      {
        LabelEdit le = (LabelEdit)ri.FindControl("moduleTitle");
        le.AttachedLabel = (Label)ri.FindControl("lblEdit");
        ((Label)ri.FindControl("lblEdit")).Attributes["style"] = "display:none";
      }

      // Changing either role list on the client hides the repair button, since the stored
      // conflicts no longer match the new selection.
      authEditRoles.Attributes["onclick"] = "HideRepairSettingsButton();";
      ModuleInstanceAccessAuthorizeRoles.Attributes["onclick"] = "HideRepairSettingsButton();";

      base.OnPreRender(e);
    }

    /// <summary>
    /// Handles the Click event of the ApplyChanges LinkButton control.
    /// </summary>
    private void ApplyChanges_Click(object Sender, EventArgs e)
    {
      // The cache is cleared before saving so the module settings read below are current.
      PortalSettings.DestroyPortalSettingsCache();
      PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

      object settings = GetModule();

      if (settings != null)
      {
        ModuleSettings curSettings = (ModuleSettings)settings;

        string viewRoles = "";
        string accessRoles = "";

        //Module Edit Roles
        foreach (ListItem li in authEditRoles.Items)
        {
          string messageText = " - Nelze nastavit roli '{0}' pro editaci modulu, protože tato role není oprávněna '{1}'!<br />";
          if (li.Selected)
          {
            viewRoles += li.Text + ";";

            object[] EffectiveRightsInfo = PortalSecurity.FilterCheckedEffectiveRights(moduleId, li.Text, false, PortalSecurity.PermissionType.Edit);

            // Only non-empty conflict tables are kept, so ViewState later holds just the roles
            // that actually need repair.
            if (((Hashtable)EffectiveRightsInfo[1]).Count > 0)
              permissionConflictsHastableCollection.Add(EffectiveRightsInfo[1]);

            messageText = String.Format(messageText, li.Text ,EffectiveRightsInfo[0]);

            // An empty rights name from FilterCheckedEffectiveRights formats to "''!", so a role
            // with no missing right adds no error message; any other text is a conflict to report.
            if (messageText.IndexOf("''!") == -1)
              errorMessages.Add(messageText);
          }
        }

        //Module Roles
        foreach (ListItem li in ModuleInstanceAccessAuthorizeRoles.Items)
        {
          string messageText = "- Nelze nastavit roli '{0}' pro přístup k modulu, protože tato role není oprávněna '{1}'!<br />";
          if (li.Selected)
          {

            object[] EffectiveRightsInfo = PortalSecurity.FilterCheckedEffectiveRights(moduleId, li.Text, false, PortalSecurity.PermissionType.Access);

            if (((Hashtable)EffectiveRightsInfo[1]).Count > 0)
              permissionConflictsHastableCollection.Add(EffectiveRightsInfo[1]);

            accessRoles += li.Text + ";";

            messageText = String.Format(messageText, li.Text ,EffectiveRightsInfo[0]);
            // Same rule as for edit roles: the "''!" marker means the role has no missing right
            // and nothing is reported.
            if (messageText.IndexOf("''!") == -1)
              errorMessages.Add(messageText);
          }
        }

        // Execute the Validators defined on the page
        this.Page.Validate();

        // IsValid reflects PermissionConflictsCustomValidator, which fails whenever errorMessages
        // is non-empty, so any reported role conflict blocks saving every setting on the page.
        if(IsValid)
        {
          // Update the Module Title
          admin.UpdateModule(moduleId,
                             tabId,
                             curSettings.ModuleOrder,
                             curSettings.PaneName,                             
                             Int32.Parse(cacheTime.Text),
                             viewRoles,
                             showMobile.Checked,
                             this.GetAuthorizedRoles(this.authRoles),
                             accessRoles,
                             CheckboxShowModuleTitle.Checked);

          string translaedModuletitleString = "";
          string cultureToSave = "";

          foreach (RepeaterItem ri in repNames.Items)
          {
            translaedModuletitleString = ((LabelEdit)ri.FindControl("moduleTitle")).TextBox1.Text;
            cultureToSave = ((Label)ri.FindControl("lblCultureName")).Text;
            // Every culture row is saved, including empty titles, so a cleared box overwrites the
            // stored title.
            admin.UpdateModuleTitle(moduleId, cultureToSave, translaedModuletitleString);
          }

          //Apply the custom settings if any.
          SetCustomRightsSettings();

          PortalModuleControl portalModule = (PortalModuleControl)Page.LoadControl(curSettings.DesktopSrc);

          // Only modules whose control implements ICollection take a record count and type roles;
          // the same test hides those rows in BindData.
          if(portalModule is ICollection)
          {
            UpdateModuleSettings();
          }

            GoBack();
        }
      }
    }

    private void CancelButton_Click(object Sender, EventArgs e)
    {
      GoBack();
    }

    private void CheckBoxAllRecords_CheckedChanged(object Sender, EventArgs e)
    {
      if (CheckBoxAllRecords.Checked)
        TextBoxRecordsNumber.Enabled = false;
      else
        TextBoxRecordsNumber.Enabled = true;
    }

    /// <summary>
    /// Message that contains information about the conflicts.
    /// </summary>
    private void PermissionConflictsCustomValidator_OnServerValidate(object sender, ServerValidateEventArgs e)
    {
      if(errorMessages.Count > 0)
      {
        e.IsValid = false;

        foreach(string message in errorMessages)
        {
          PermissionConflictsCustomValidator.ErrorMessage += message; //Adding error messages to the string.
        }

        AutoRepairRightsLinkButton.Visible = true;
        #region JavaScript
        RegisterSetPermissionsConfirmScript();
        AutoRepairRightsLinkButton.Attributes["onclick"] = "return ShowConfirmDialogForPermissionSettings();";
        #endregion

        // Kept in ViewState because the repair click is a later postback on which the lists built
        // in ApplyChanges_Click are empty again.
        ViewState["_ConflictsHashtableCollection"] = permissionConflictsHastableCollection;
      }
    }

    /// <summary>
    /// Resets the module permissions to their default rights.
    /// </summary>
    private void AutoRepairRightsLinkButton_OnClick(object sender, EventArgs e)
    {
      if(ViewState["_ConflictsHashtableCollection"] != null)
      {
        ArrayList permissionConflictsHastableCollection = (ArrayList)ViewState["_ConflictsHashtableCollection"];

        string viewersRolesList = "";
        string editorRolesList = "";

        string tabViewersRolesList = ""; //Tab viewers cannot see the module of defined module type.
        string tabEditorsRolesList = ""; //Tab editors cannot see the module of defined module instance.
        string moduleTypeViewersList = ""; //Module type viewers cannot see the module of defined module type.
        string moduleTypeEditorsList = ""; //Module type editors cannot see the module of defined module type.
        string moduleInstanceViewersList = ""; //Module instance viewers cannot see the defined module instance.
        string moduleInstanceEditorsList = ""; //Module instance editors cannot edit the defined module instance.

          foreach (Hashtable permissionConflicts in permissionConflictsHastableCollection)
          {
            foreach(ArrayList reasonsList in permissionConflicts.Values)
            {
              int reasonsValue = 0;

              // Reasons are treated as bit flags; OR-ing them gives one mask, e.g. reasons 1 and 4
              // give 5, which matches both enum values 1 and 4 below.
              foreach(int reason in reasonsList)
                reasonsValue |= reason;

                int[] enumValuesArray = (int[])Enum.GetValues(typeof(PortalSecurity.RightsNotApplicableReason));

                foreach(int val in enumValuesArray)
                {
                  // A value of zero in the enum can never pass this test, so only non-zero reasons
                  // are collected.
                  if((reasonsValue & val) > 0)
                  {
                    PortalSecurity.RightsNotApplicableReason reason = (PortalSecurity.RightsNotApplicableReason)Enum.Parse(typeof(PortalSecurity.RightsNotApplicableReason), val.ToString());

                    // Every role key of this table gets the reason, because the mask is built from
                    // the first value list only.
                    foreach(string roleName in permissionConflicts.Keys)
                    {
                      if(reason.Equals(PortalSecurity.RightsNotApplicableReason.TabViewer))
                        tabViewersRolesList += roleName + ";";

                      if(reason.Equals(PortalSecurity.RightsNotApplicableReason.TabEditor))
                        tabEditorsRolesList += roleName + ";";

                      if(reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleTypeViewer))
                        moduleTypeViewersList += roleName + ";";

                      if(reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleTypeEditor))
                        moduleTypeEditorsList += roleName + ";";

                      if(reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleInstanceViewer))
                        moduleInstanceViewersList += roleName + ";";

                      if(reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleInstanceEditor))
                        moduleInstanceEditorsList += roleName + ";";
                    }
                  }
                }

              // Only the first value list of each conflict table is read; the break leaves the
              // rest of that table's values unused.
              break;
            }
          }

          // The settings cache is dropped first so GetModule and ActiveTab are read after
          // rebuilding rather than from the state before the change.
          PortalSettings.DestroyPortalSettingsCache();
          PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
          ModuleSettings module = GetModule();

          // Each list is semicolon-terminated, e.g. "Editors;Viewers;", and may be empty when no
          // role had that reason.
          PortalSecurity.RepairPermissionConflicts(tabViewersRolesList, 
                                                   tabEditorsRolesList, 
                                                   moduleTypeViewersList, 
                                                   moduleTypeEditorsList, 
                                                   moduleInstanceViewersList,
                                                   moduleInstanceEditorsList, 
                                                   portalSettings.ActiveTab.TabId, 
                                                   module.ModuleDefId, 
                                                   moduleId);

          Page.RegisterClientScriptBlock("PermissionSettingsChangedInfo", 
            "<script language=\"JavaScript\">" + "\n" +
              "alert(\'Změna nastavení úspěšně provedena.\');" + "\n" +
            "</script>");

          // Hidden after repair so the same stored conflicts are not applied a second time from
          // this page.
          AutoRepairRightsLinkButton.Visible = false;
      }
    }

    /// <summary>
    /// Registers JavaScript confirmation message by executing resetting module permissions to defaults.
    /// </summary>
    private void RegisterSetPermissionsConfirmScript() //WYSIWYG
    {
      string script = @"
                                <script language=""JavaScript"">
                                <!--
                                  function ShowConfirmDialogForPermissionSettings()
                                  {
                                    return confirm('Chcete opravdu provést změnu nastavení a přiřadit chybějící práva uvedeným rolím?');
                                  }
                                //-->
                                </script>
                                ";
      Page.RegisterClientScriptBlock("PermissionConfirmDialog", script);
    }

    /// <summary>
    /// Registers the script telling to the server that permission settings have been changed.
    /// </summary>
    private void RegisterPermissionSettingsChangedScript() //WYSIWYG
    {
      // Braces are doubled because the script goes through String.Format, which would read single
      // braces as format items.
      string script = @"
                        <script language=""JavaScript"">
                        <!--
                          function HideRepairSettingsButton()
                          {{
                            if(document.all['{0}'])
                            {{
                              document.all['{0}'].style.display = 'none';
                            }}
                          }}
                        //-->
                        </script>
                        ";

      // The client id is only known at render time, which is why this runs from OnPreRender.
      script = String.Format(script, AutoRepairRightsLinkButton.ClientID);
      Page.RegisterClientScriptBlock("HideRepairButtonScript", script);
    }
    
    /// <summary>
    /// Initialize the fields with the appropriate values.
    /// </summary>
    private void BindData()
    {
      // Obtain PortalSettings from Current Context
      PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

      // Retrieve an array containing information about each of the module in the tab
      object settings = GetModule();

      if (settings != null)
      {
        ModuleSettings curSettings = (ModuleSettings)settings;

        cacheTime.Text = curSettings.CacheTime.ToString();
        showMobile.Checked = curSettings.ShowMobile;
        moduleType.Text = curSettings.FriendlyModuleName;
        CheckboxShowModuleTitle.Checked = curSettings.ShowModuleTitle;

        string langToSet = "";

        // Podivam se jestli jsou/je(Culture) titulek(i).
        foreach (DictionaryEntry oDictionaryEntry in curSettings.ModuleTitles)
        {
          langToSet = (string)oDictionaryEntry.Key;
          foreach (RepeaterItem ri in repNames.Items)
          {
            // Titles are matched by culture name; a stored culture with no repeater row is not
            // shown.
            if ( ((Label)ri.FindControl("lblCultureName")).Text == langToSet)
              ((LabelEdit)ri.FindControl("moduleTitle")).TextBox1.Text = curSettings.ModuleTitles[langToSet].ToString();
          }
        }

        
				//Modul's edit rights
        CheckBoxSupport.SetAuthorizedEditRolesCheckboxes(authEditRoles, true, curSettings, moduleId);

        //Specific module instance access roles.
        CheckBoxSupport.SetAuthorizedAccessRolesCheckboxes(ModuleInstanceAccessAuthorizeRoles, true, curSettings, this.moduleId);

        // Loading module on the base of its desktopsrc and test if it is capable to get view roles.
        PortalModuleControl portalModule = (PortalModuleControl)Page.LoadControl(curSettings.DesktopSrc);

        if (portalModule is ICollection)
        {
          //Checking checkboxes
          CheckBoxSupport.SetAuthorizedEditRolesCheckboxes(this.authRoles, false, curSettings, this.moduleId); 

          Hashtable moduleSettings = PortalSettings.GetModuleSettings(moduleId);

          // Null when no recordNumber is stored, which leaves CheckBoxAllRecords at its markup
          // state.
          TextBoxRecordsNumber.Text = (string)moduleSettings["recordNumber"];
          if (!Functions.IsEmptyString(TextBoxRecordsNumber.Text))
          {
            CheckBoxAllRecords.Checked = false;
            TextBoxRecordsNumber.Enabled = true;
          }


			  }
        else
        {
          // Both record-count rows are hidden for modules that are not ICollection.
          HtmlTableRow disabledRowItem = (HtmlTableRow)this.FindControl("disabledRow");
          disabledRowItem.Visible = false;

          HtmlTableRow disabledRowItemRec = (HtmlTableRow)this.FindControl("disabledRowRecNumber");
          disabledRowItemRec.Visible = false;
        }
      }
    }

    private ModuleSettings GetModule()
    {
			// Obtain PortalSettings from Current Context
			PortalSettings portalSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
						
			// Retrieve an array containing information about each of the module in the tab
			foreach(ModuleSettings module in portalSettings.ActiveTab.Modules)
				if (module.ModuleId == moduleId)
				    return (ModuleSettings)module;
				
			return null;
    }
    
    public ModuleSettingsPage()
    {
      // Hooking Init in the constructor ensures InitializeComponent wires the events before Load
      // and postback events fire.
      Page.Init += new System.EventHandler(Page_Init);
    }

    public string GetAuthorizedRoles(CheckBoxList list)
    {
      // A hidden list yields "Admins", so only administrators keep the right.
      if(!list.Visible)
        return "Admins"; //This means that no roles will be allowed to manage this tab except administrators.

      string roles = "";
      int totalAllowed =0;

      //check to see if form Element is Checkbox, run loop until complete
      for(int i = 0;i<list.Items.Count;i++)
      {
        //check to see if the checkbox was checked by user.
        if(list.Items[i].Selected)
        {
          // Roles are joined with ';' without a trailing separator, e.g. "A;B", unlike the view
          // and access lists in ApplyChanges_Click, which end with ';'.
          if(totalAllowed == 0)
            roles+= list.Items[i].Text;
          else
            roles+=";" + list.Items[i].Text;
          totalAllowed++;
        }
      }
      return roles;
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
      this.CheckBoxAllRecords.CheckedChanged += new System.EventHandler(this.CheckBoxAllRecords_CheckedChanged);
      PermissionConflictsCustomValidator.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(PermissionConflictsCustomValidator_OnServerValidate);
      this.ApplyButton.Click += new System.EventHandler(this.ApplyChanges_Click);
      this.AutoRepairRightsLinkButton.Click += new System.EventHandler(AutoRepairRightsLinkButton_OnClick);
      this.cancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion
  }
}
