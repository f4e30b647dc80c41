/*
 * Works out which portal roles may view, edit or manage tabs, module types and module instances,
 * and why a given role lacks a right. Most getters call a stored procedure with an output
 * parameter. Several also memoize the result in the current PortalSettings.Items under the method
 * name plus the key, so repeat calls on the same settings object skip the database.
 * CheckEffectiveModuleRights gathers the tab, module-type and instance role lists through those
 * getters and ORs one RightsNotApplicableReason bit for each right the role lacks.
 * FilterCheckedEffectiveRights narrows those bits to viewing or editing and turns them into text,
 * and GetRequiredRolesForPermissionConflict maps a single bit back to its role list.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Resources;
using ASPNetPortal;

namespace ASPNetPortal
{
  public partial class PortalSecurity
  {
    /// <summary>
    /// Kept lowercase because every check lowers the role list before searching it, so "All users"
    /// and "All Users" from the getters below both match.
    /// </summary>
    private const string allUsersConstant = "all users";

    /// <summary>
    /// True when the lowered role name equals one whole entry of the role list.
    /// </summary>
    private static bool ContainsRole(string roleList, string ourRoleName)
    {
      // Only the list is lowered, not the name, so callers must pass an already-lowered name, as
      // CheckEffectiveModuleRights does. A blank or whitespace-only name returns false, so it can
      // never match the empty entry that a trailing ';' leaves.
      string name = ourRoleName.Trim();
      if (name.Length == 0)
        return false;
      // Matches whole entries only. For example, the list "Admins; Editors" splits into "admins"
      // and " editors", which trims to "editors" and matches "editors". The name "edit" matches
      // neither entry.
      foreach (string entry in roleList.ToLower().Split(';'))
        if (entry.Trim() == name)
          return true;
      return false;
    }

    #region Enums

    /// <summary>
    /// Chooses which RightsNotApplicableReason bits FilterCheckedEffectiveRights reports. Access
    /// keeps the three viewer bits, Edit keeps the three editor bits, and NoFilter keeps all of
    /// them.
    /// </summary>
    public enum PermissionType
    {
      NoFilter,
      Access,
      Edit
    }

    /// <summary>
    /// Attached to each non-zero RightsNotApplicableReason member. FilterCheckedEffectiveRights
    /// reads it by reflection to get the text shown for that conflict.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RightsNotApplicableReasonAttribute : Attribute 
    {
      private string _transValue;

      public string TranslationValue
      {
        get { return _transValue; }
      }

      public RightsNotApplicableReasonAttribute(string reasonTranslation)
      {
        // The value is computed here in the constructor. Attribute.GetCustomAttribute builds a new
        // attribute each time it is called, so this runs again for every conflict that
        // FilterCheckedEffectiveRights describes.
        _transValue = ASPNetPortal._.__[reasonTranslation];
      }
    }

    /// <summary>
    /// Each member is a distinct bit, so several missing rights combine with | into one value. A
    /// set bit means the role lacks that right, and a result of zero means it lacks none.
    /// </summary>
    public enum RightsNotApplicableReason 
    {
      /// <summary>
      /// Never reported as a conflict: a bitwise AND with zero is never greater than zero, so both
      /// loops in FilterCheckedEffectiveRights skip it. It also has no attribute.
      /// </summary>
      NoReason = 0,
      [RightsNotApplicableReasonAttribute("seeTab")]
      TabViewer = 0x1,
      [RightsNotApplicableReasonAttribute("editTab")]
      TabEditor = 0x2,
      [RightsNotApplicableReasonAttribute("seeAllModuleInstances")]
      ModuleTypeViewer = 0x4,
      [RightsNotApplicableReasonAttribute("editAllModuleInstances")]
      ModuleTypeEditor = 0x8,
      [RightsNotApplicableReasonAttribute("seeModuleInstance")]
      ModuleInstanceViewer = 0x10,
      [RightsNotApplicableReasonAttribute("editModuleInstance")]
      ModuleInstanceEditor = 0x20,
    }
    #endregion

    #region Internal methods: repair permission conflicts
    /// <summary>
    /// Passes the six role lists and three ids to a repair stored procedure and expects no result.
    /// The role lists must not be null, because .Length is read on each of them before anything is
    /// sent.
    /// </summary>
    internal static void RepairPermissionConflicts(string tabViewers, string tabEditors, string moduleTypeViewers, string moduleTypeEditors,
      string instanceViewers, string instanceEditors, int tabId, int moduleDefinitionId, int moduleInstanceId)
    {
      SqlConnection myConnection = ASPNetPortal.Connections.Portal;
      SqlCommand myCommand = new SqlCommand("proc_PORTAL_RepairPermissionsSettings", myConnection);
      myCommand.CommandType = CommandType.StoredProcedure;

      // Add Parameters to SPROC
      if (tabViewers.Length > 0)
      {
        // Each role list becomes a parameter only when it is non-empty, so an empty list is left
        // out of the call entirely rather than sent as an empty string. Each list is declared as
        // up to 256 characters.
        SqlParameter parameterTabViewers = new SqlParameter("@TabViewers", SqlDbType.NVarChar, 256);
        parameterTabViewers.Value = tabViewers;
        myCommand.Parameters.Add(parameterTabViewers);
      }
      if (tabEditors.Length > 0)
      {
        SqlParameter parameterTabReclaimers = new SqlParameter("@TabEditors", SqlDbType.NVarChar, 256);
        parameterTabReclaimers.Value = tabEditors;
        myCommand.Parameters.Add(parameterTabReclaimers);
      }
      if (moduleTypeViewers.Length > 0)
      {
        SqlParameter parameterModuleTypeAccessRoles = new SqlParameter("@ModuleTypeViewers", SqlDbType.NVarChar, 256);
        parameterModuleTypeAccessRoles.Value = moduleTypeViewers;
        myCommand.Parameters.Add(parameterModuleTypeAccessRoles);
      }
      if (moduleTypeEditors.Length > 0)
      {
        SqlParameter parameterModuleTypeEditors = new SqlParameter("@ModuleTypeEditors", SqlDbType.NVarChar, 256);
        parameterModuleTypeEditors.Value = moduleTypeEditors;
        myCommand.Parameters.Add(parameterModuleTypeEditors);
      }
      if (instanceViewers.Length > 0)
      {
        SqlParameter parameterInstanceAccessRoles = new SqlParameter("@ModuleInstanceViewers", SqlDbType.NVarChar, 256);
        parameterInstanceAccessRoles.Value = instanceViewers;
        myCommand.Parameters.Add(parameterInstanceAccessRoles);
      }
      if (instanceEditors.Length > 0)
      {
        SqlParameter parameterInstanceEditors = new SqlParameter("@ModuleInstanceEditors", SqlDbType.NVarChar, 256);
        parameterInstanceEditors.Value = instanceEditors;
        myCommand.Parameters.Add(parameterInstanceEditors);
      }
      // The three ids are always sent, whatever the role lists hold.
      SqlParameter parameterTabId = new SqlParameter("@TabID", SqlDbType.Int);
      parameterTabId.Value = tabId;
      myCommand.Parameters.Add(parameterTabId);
      SqlParameter parameterDefinitionId = new SqlParameter("@ModuleDefinitionID", SqlDbType.Int);
      parameterDefinitionId.Value = moduleDefinitionId;
      myCommand.Parameters.Add(parameterDefinitionId);
      SqlParameter parameterInstanceId = new SqlParameter("@ModuleInstanceID", SqlDbType.Int);
      parameterInstanceId.Value = moduleInstanceId;
      myCommand.Parameters.Add(parameterInstanceId);

      // The finally block closes the connection even when ExecuteNonQuery throws, and the
      // exception still reaches the caller.
      myConnection.Open();
      try
      {
        myCommand.ExecuteNonQuery();
      }
      finally
      {
        myConnection.Close();
      }
    }
    #endregion

    #region Public security methods
    // Returns all authorized viewers of the tab (disregarding tab parents)
    public static string GetTabAccessAuthorizedRoles(int tabId)
    {
      // Returns "All users" with a capital A; the checks lower the list before matching, so this
      // still counts as every role.
      if (tabId == -1 || tabId == ASPNetPortal.AdminDB.CRMTabID) // -1 for non persisted scheduler tasks (which can be created by every CRM user)
        return "All users";

      // Without current portal settings there is no cache, and every call goes to the database.
      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      string authorizedRoles = null;
      if (currentPortalSettings != null)
        authorizedRoles = currentPortalSettings.Items["GetTabAccessAuthorizedRoles" + tabId] as string;
      // An empty cached string counts as missing, so a tab whose role list is empty is queried
      // again on every call.
      if (authorizedRoles == null || authorizedRoles.Length == 0)
      {
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlCommand myCommand = new SqlCommand("GetTabAuthorizedRoles", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter parameterTabId = new SqlParameter("@TabID", SqlDbType.Int, 4);
        parameterTabId.Value = tabId;
        myCommand.Parameters.Add(parameterTabId);
        SqlParameter parameterAuthRoles = new SqlParameter("@AuthRoles", SqlDbType.NVarChar, 256);
        parameterAuthRoles.Direction = ParameterDirection.Output;
        myCommand.Parameters.Add(parameterAuthRoles);

        myConnection.Open();
        myCommand.ExecuteNonQuery();
        myConnection.Close();

        // Prefixing "" turns a DBNull output into an empty string, because DBNull converts to ""
        // when concatenated.
        authorizedRoles = "" + parameterAuthRoles.Value;
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetTabAccessAuthorizedRoles" + tabId] = authorizedRoles;
      }
      return authorizedRoles;
    }

    // Gets the edit roles for a module definition
    public static string GetModuleDefinitionEditPermissionRoles(int moduleDefId)
    {
      // The -1 shortcut mirrors GetModuleDefinitionAccessPermissionRoles, so default modules
      // report every role as an editor.
      if (moduleDefId == -1)
        return "All users";

      // Needs PortalSettings in HttpContext.Items to supply the portal id. The result is not
      // cached, so each call costs one database round trip.
      PortalSettings pSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];

      SqlConnection myConnection = ASPNetPortal.Connections.Portal;
      SqlCommand myCommand = new SqlCommand("GetEditRoles", myConnection);
      myCommand.CommandType = CommandType.StoredProcedure;

      // Add Parameters to SPROC
      SqlParameter parameterModuleDefId = new SqlParameter("@ModuleDefID", SqlDbType.Int, 4);
      parameterModuleDefId.Value = moduleDefId;
      myCommand.Parameters.Add(parameterModuleDefId);

      SqlParameter parameterPortalId = new SqlParameter("@PortalID", SqlDbType.Int, 4);
      parameterPortalId.Value = pSettings.PortalId;
      myCommand.Parameters.Add(parameterPortalId);

      SqlParameter parameterEditRoles = new SqlParameter("@EditRoles", SqlDbType.NVarChar, 256);
      parameterEditRoles.Direction = ParameterDirection.Output;
      myCommand.Parameters.Add(parameterEditRoles);

      myConnection.Open();
      myCommand.ExecuteNonQuery();
      myConnection.Close();

      // A DBNull output becomes "", because DBNull.ToString returns an empty string.
      return parameterEditRoles.Value.ToString();
    }

    // Returns all authorized editors for a single module instance (edit instance)
    public static string GetEditorsForSingleMenuInstance(int moduleId)
    {
      // Has no -1 shortcut and no cache, so every call queries the database.
      // CheckEffectiveModuleRights avoids calling it when moduleId is -1.
      SqlConnection myConnection = ASPNetPortal.Connections.Portal;
      SqlCommand myCommand = new SqlCommand("GetEditorsForSingleMenuInstance", myConnection);
      myCommand.CommandType = CommandType.StoredProcedure;

      // Add Parameters to SPROC
      SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
      parameterModuleId.Value = moduleId;
      myCommand.Parameters.Add(parameterModuleId);
      SqlParameter parameterEditors = new SqlParameter("@Editors", SqlDbType.NVarChar, 256);
      parameterEditors.Direction = ParameterDirection.Output;
      myCommand.Parameters.Add(parameterEditors);

      myConnection.Open();
      {
        myCommand.ExecuteNonQuery();
      }
      myConnection.Close();

      // A missing list becomes "", which matches no role. When no instance editors are stored,
      // CheckEffectiveModuleRights therefore sets the ModuleInstanceEditor bit, whereas missing
      // instance viewers become "All Users".
      if (parameterEditors.Value is DBNull)
        return "";
      else
        return parameterEditors.Value.ToString();
    }

    // Returns all authorized editors of a tab (disregarding tab parents)
    public static string GetTabAuthorizedEditors(int tabId)
    {
      // Same shortcut as GetTabAccessAuthorizedRoles. Unlike that method, this one is not cached,
      // so it queries the database on every call.
      if (tabId == -1 || tabId == ASPNetPortal.AdminDB.CRMTabID) // -1 for non persisted scheduler tasks (which can be created by every CRM user)
        return "All users";

      SqlConnection myConnection = ASPNetPortal.Connections.Portal;
      SqlCommand myCommand = new SqlCommand("GetTabAuthorizedEditors", myConnection);
      myCommand.CommandType = CommandType.StoredProcedure;
      
      // Add Parameters to SPROC
      SqlParameter parameterTabId = new SqlParameter("@TabID", SqlDbType.Int, 4);
      parameterTabId.Value = tabId;
      myCommand.Parameters.Add(parameterTabId);
      SqlParameter parameterAuthorizedEditors = new SqlParameter("@AuthorizedEditors", SqlDbType.NVarChar, 256);
      parameterAuthorizedEditors.Direction = ParameterDirection.Output;
      myCommand.Parameters.Add(parameterAuthorizedEditors);

      myConnection.Open();
      {
        myCommand.ExecuteNonQuery();
      }
      myConnection.Close();

      // DBNull becomes "" through ToString.
      return parameterAuthorizedEditors.Value.ToString();
    }

    /// <summary>
    /// Has no -1 or CRM-tab shortcut and no cache, and a DBNull output becomes "".
    /// </summary>
    public static string GetTabAuthorizedManagers(int tabId)
    {
      SqlConnection myConnection = ASPNetPortal.Connections.Portal;
      SqlCommand myCommand = new SqlCommand("GetTabAuthorizedManagers", myConnection);
      myCommand.CommandType = CommandType.StoredProcedure;
      
      // Add Parameters to SPROC
      SqlParameter parameterTabId = new SqlParameter("@TabID", SqlDbType.Int, 4);
      parameterTabId.Value = tabId;
      myCommand.Parameters.Add(parameterTabId);
      SqlParameter parameterAuthorizedManagers = new SqlParameter("@AuthorizedManagers", SqlDbType.NVarChar, 256);
      parameterAuthorizedManagers.Direction = ParameterDirection.Output;
      myCommand.Parameters.Add(parameterAuthorizedManagers);

      myConnection.Open();
      {
        myCommand.ExecuteNonQuery();
      }
      myConnection.Close();

      return parameterAuthorizedManagers.Value.ToString();
    }

    //Gets the roles which are authorized to edit permission
    public static string GetModuleDefinitionManagingPermissionRoles(int moduleDefId)
    {
      // Reads the portal id from the PortalSettings in HttpContext.Items, which must be present.
      // There is no -1 shortcut and no cache.
      PortalSettings pSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];

      SqlConnection myConnection = ASPNetPortal.Connections.Portal;
      SqlCommand myCommand = new SqlCommand("GetManagingRoles", myConnection);
      myCommand.CommandType = CommandType.StoredProcedure;

      // Add Parameters to SPROC
      SqlParameter parameterPortalId = new SqlParameter("@PortalID", SqlDbType.Int, 4);
      parameterPortalId.Value = pSettings.PortalId;
      myCommand.Parameters.Add(parameterPortalId);

      SqlParameter parameterModuleDefId = new SqlParameter("@ModuleDefId", SqlDbType.Int, 4);
      parameterModuleDefId.Value = moduleDefId;
      myCommand.Parameters.Add(parameterModuleDefId);

      SqlParameter parameterManagingRoles = new SqlParameter("@ManagingRoles", SqlDbType.NVarChar, 256);
      parameterManagingRoles.Direction = ParameterDirection.Output;
      myCommand.Parameters.Add(parameterManagingRoles);

      myConnection.Open();
      myCommand.ExecuteNonQuery();
      myConnection.Close();
      return parameterManagingRoles.Value.ToString();
    }

    /// <summary>
    /// Returns a two-element array. Element 0 is a comma-separated description of the role's
    /// conflicts, and element 1 is a Hashtable mapping roleName to an ArrayList of the conflict
    /// bits as ints. When the role has no conflicts at all, element 0 is "" and the table is empty.
    /// </summary>
    public static object[] FilterCheckedEffectiveRights(
        int moduleId, string roleName, bool checkModuleInstancePermissions, PortalSecurity.PermissionType typeOfCheckedRights)
    {
      // The lowered name goes to the rights check, but the table key at the end uses roleName as
      // passed, with its original casing.
      string ourRoleName = roleName.ToLower();
      PortalSecurity.RightsNotApplicableReason checkedFilterMask = RightsNotApplicableReason.NoReason;
      // Access gives mask 0x10|0x4|0x1 = 0x15. Edit gives 0x20|0x8|0x2 = 0x2A. NoFilter leaves the
      // mask at 0, and the else branch below handles that case.
      if (typeOfCheckedRights.Equals(PortalSecurity.PermissionType.Access))
        checkedFilterMask = RightsNotApplicableReason.ModuleInstanceViewer | RightsNotApplicableReason.ModuleTypeViewer |
          RightsNotApplicableReason.TabViewer;
      else if (typeOfCheckedRights.Equals(PortalSecurity.PermissionType.Edit))
        checkedFilterMask = RightsNotApplicableReason.ModuleInstanceEditor | RightsNotApplicableReason.ModuleTypeEditor |
          RightsNotApplicableReason.TabEditor;

      // Module-instance bits are set only when checkModuleInstancePermissions is true, so without
      // it only tab and module-type conflicts can appear.
      PortalSecurity.RightsNotApplicableReason permissionConflicts = CheckEffectiveModuleRights(moduleId, ourRoleName, checkModuleInstancePermissions);
      string translatedStringOfConflicts = "";
      Hashtable permissionConflictTable = new Hashtable();

      // When the role lacks no rights, the description stays empty and nothing is added to the
      // table.
      if (!permissionConflicts.Equals(PortalSecurity.RightsNotApplicableReason.NoReason))
      {
        // Looping over all possible values to add members to the list
        Array allPossibleValues = Enum.GetValues(permissionConflicts.GetType());
        // Collects the enum values the chosen filter allows; with Edit, for example, this gives
        // [2, 8, 32].
        ArrayList permissionConflictsList = new ArrayList();
        // First we need to know which are the checked conflicts
        if (!typeOfCheckedRights.Equals(PermissionType.NoFilter))
        {
          // With each of these values do a bitwise and comparison to filter out the conflicts
          foreach (int permissionConflict in allPossibleValues)
            if (((int) checkedFilterMask & permissionConflict) > 0)
              permissionConflictsList.Add(permissionConflict);
        }
        else
        {
          // NoFilter copies every enum value, including NoReason. NoReason is dropped in the next
          // loop because ANDing with 0 never exceeds 0.
          permissionConflictsList.AddRange(allPossibleValues);
        }
        int[] checkedPermissionMask = (int[]) permissionConflictsList.ToArray(typeof (int));

        // Acts only as a first-item flag: it rises to 1 after the first conflict and is never
        // incremented again, so every later conflict is preceded by ", ".
        int helpCounter = 0;
        ArrayList activeConflictsList = new ArrayList();
        foreach (int checkedPermission in checkedPermissionMask)
          // With each of these values do a bitwise and comparison to filter out the conflicts
          if (((int) permissionConflicts & checkedPermission) > 0)
          {
            // Here checkedPermission is always one single bit, so GetName finds its member name,
            // such as "TabEditor".
            string checkedPermissionName = Enum.GetName(typeof (PortalSecurity.RightsNotApplicableReason), checkedPermission);
            activeConflictsList.Add(checkedPermission);

            // Get Description from attribute
            System.Reflection.FieldInfo permissionConflictField = typeof (PortalSecurity.RightsNotApplicableReason).GetField(checkedPermissionName);
            // Every non-zero member carries the attribute. Adding a member without it would make
            // the TranslationValue reads below throw.
            RightsNotApplicableReasonAttribute permissionConflictAttribute =
                (RightsNotApplicableReasonAttribute)
                    System.Attribute.GetCustomAttribute(permissionConflictField, typeof (RightsNotApplicableReasonAttribute));

            // For example, an Edit filter with conflicts 0x2|0x4 keeps only 0x2. That gives the
            // text "<TranslationValue>(TabEditor)" and the table entry roleName → [2].
            if (helpCounter > 0)
              translatedStringOfConflicts = translatedStringOfConflicts + ", " +
                permissionConflictAttribute.TranslationValue + "(" + checkedPermissionName + ")";
            else
            {
              translatedStringOfConflicts = translatedStringOfConflicts +
                permissionConflictAttribute.TranslationValue + "(" + checkedPermissionName + ")";
              helpCounter++;
            }
          }
        // Hashtable.Add throws on a duplicate key, but each call builds a new table and adds one
        // key, so that cannot happen here.
        permissionConflictTable.Add(roleName, activeConflictsList);
      }
      return new object[] {translatedStringOfConflicts, permissionConflictTable};
    }

    /// <summary>
    /// Caches the id as a string under "GetModuleDefIdByFriendlyName" plus the name, and parses it
    /// back on each return.
    /// </summary>
    public static int GetModuleDefIdByFriendlyName(string friendlyName)
    {
      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      string id = null;
      if (currentPortalSettings != null)
        id = currentPortalSettings.Items["GetModuleDefIdByFriendlyName" + friendlyName] as string;
      if (id == null || id.Length == 0)
      {
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlCommand myCommand = new SqlCommand("GetModuleDefIdByFriendlyName", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter parameterFriendlyName = new SqlParameter("@FriendlyName", SqlDbType.NVarChar, 128);
        parameterFriendlyName.Value = friendlyName;
        myCommand.Parameters.Add(parameterFriendlyName);
        SqlParameter parameterModuleDefId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
        parameterModuleDefId.Direction = ParameterDirection.Output;
        myCommand.Parameters.Add(parameterModuleDefId);

        myConnection.Open();
        myCommand.ExecuteNonQuery();
        myConnection.Close();

        // A missing definition becomes -1. This is cached as the non-empty string "-1", so a miss
        // is not looked up again.
        int moduleDefId = -1;
        if (!(parameterModuleDefId.Value is DBNull))
          moduleDefId = Convert.ToInt32(parameterModuleDefId.Value);

        id = "" + moduleDefId;
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetModuleDefIdByFriendlyName" + friendlyName] = id;
      }
      return int.Parse(id);
    }

    public static int GetModuleDefIdByInstanceId(int instanceId)
    {
      // -1 returns at once without a query or a cache entry.
      if (instanceId == -1)
        return -1;

      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      string id = null;
      if (currentPortalSettings != null)
        id = currentPortalSettings.Items["GetModuleDefIdByInstanceId" + instanceId] as string;
      if (id == null || id.Length == 0)
      {
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlCommand myCommand = new SqlCommand("GetModuleDefIdByInstanceId", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter paramInstanceId = new SqlParameter("@InstanceID", SqlDbType.Int, 4);
        paramInstanceId.Value = instanceId;
        myCommand.Parameters.Add(paramInstanceId);
        SqlParameter paramModuleDefID = new SqlParameter("@ModuleDefID", SqlDbType.Int, 4);
        paramModuleDefID.Direction = ParameterDirection.Output;
        myCommand.Parameters.Add(paramModuleDefID);

        myConnection.Open();
        myCommand.ExecuteNonQuery();
        myConnection.Close();

        // A missing row also gives -1, which is cached like any other id.
        int moduleDefId = -1;
        if (!(paramModuleDefID.Value is DBNull))
          moduleDefId = Convert.ToInt32(paramModuleDefID.Value);

        id = "" + moduleDefId;
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetModuleDefIdByInstanceId" + instanceId] = id;
      }
      return int.Parse(id);
    }

    /// <summary>
    /// Same caching scheme as the friendly-name lookup, keyed by the source path instead. A miss
    /// likewise yields and caches -1.
    /// </summary>
    public static int GetModuleDefIdBySrc(string src)
    {
      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      string id = null;
      if (currentPortalSettings != null)
        id = currentPortalSettings.Items["GetModuleDefIdBySrc" + src] as string;
      if (id == null || id.Length == 0)
      {
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlCommand myCommand = new SqlCommand("GetModuleDefIdBySrc", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter parameterSrc = new SqlParameter("@Src", SqlDbType.NVarChar, 128);
        parameterSrc.Value = src;
        myCommand.Parameters.Add(parameterSrc);
        SqlParameter parameterModuleDefId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
        parameterModuleDefId.Direction = ParameterDirection.Output;
        myCommand.Parameters.Add(parameterModuleDefId);

        myConnection.Open();
        myCommand.ExecuteNonQuery();
        myConnection.Close();

        int moduleDefId = -1;
        if (!(parameterModuleDefId.Value is DBNull))
          moduleDefId = Convert.ToInt32(parameterModuleDefId.Value);

        id = "" + moduleDefId;
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetModuleDefIdBySrc" + src] = id;
      }
      return int.Parse(id);
    }

    /// <summary>
    /// Returns the instance's viewer role list, cached per module id in PortalSettings.Items.
    /// </summary>
    public static String GetAuthorizedAccessRolesForSingleModuleInstance(int moduleId)
    {
      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      string roles = null;
      if (currentPortalSettings != null)
        roles = currentPortalSettings.Items["GetAuthorizedAccessRolesForSingleModuleInstance" + moduleId] as string;
      if (roles == null || roles.Length == 0)
      {
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlCommand myCommand = new SqlCommand("GetAuthorizedAccessRolesForModuleInstace", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
        parameterModuleId.Value = moduleId;
        myCommand.Parameters.Add(parameterModuleId);
        SqlParameter parameterAuthorizedAccessRoles = new SqlParameter("@AuthorizedAccessRoles", SqlDbType.NVarChar, 256);
        parameterAuthorizedAccessRoles.Direction = ParameterDirection.Output;
        myCommand.Parameters.Add(parameterAuthorizedAccessRoles);

        myConnection.Open();
        myCommand.ExecuteNonQuery();
        myConnection.Close();

        // A null list means no instance restriction, and it is turned into "All Users" so that the
        // checks grant viewing to every role.
        if (parameterAuthorizedAccessRoles.Value is DBNull)
          roles = "All Users";
        else
          roles = parameterAuthorizedAccessRoles.Value.ToString();
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetAuthorizedAccessRolesForSingleModuleInstance" + moduleId] = roles;
      }
      return roles;
    }

    /// <summary>
    /// Caches the filled DataSet object itself. Later calls on the same PortalSettings get that
    /// same instance, so any change a caller makes to it is visible to the others.
    /// </summary>
    public static DataSet GetAuthorizedRolesForSingleModuleInstance(int moduleId)
    {
      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      DataSet roles = null;
      if (currentPortalSettings != null)
        roles = currentPortalSettings.Items["GetAuthorizedRolesForSingleModuleInstance" + moduleId] as DataSet;
      if (roles == null)
      {
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlDataAdapter myCommand = new SqlDataAdapter("GetAuthorizedRolesForSingleModuleInstance", myConnection);
        myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter parameterModuleID = new SqlParameter("@InstanceID", SqlDbType.Int, 4);
        parameterModuleID.Value = moduleId;
        myCommand.SelectCommand.Parameters.Add(parameterModuleID);

        // The stored procedure's result sets fill the DataSet as tables, and an empty result still
        // yields a DataSet that is cached.
        roles = new DataSet();
        myCommand.Fill(roles);
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetAuthorizedRolesForSingleModuleInstance" + moduleId] = roles;
      }
      return roles;
    }

    /// <summary>
    /// Maps a single conflict bit to the role list that grants the missing right, so it can be
    /// shown to a user. The tab bits use the active tab from the PortalSettings in
    /// HttpContext.Items.
    /// </summary>
    public static string GetRequiredRolesForPermissionConflict(PortalSecurity.RightsNotApplicableReason reason, int moduleInstanceId)
    {
      PortalSettings pSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
      if (reason.Equals(PortalSecurity.RightsNotApplicableReason.TabViewer))
        return GetTabAccessAuthorizedRoles(pSettings.ActiveTab.TabId);
      else if (reason.Equals(PortalSecurity.RightsNotApplicableReason.TabEditor))
        return GetTabAuthorizedEditors(pSettings.ActiveTab.TabId);
      else if (reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleTypeViewer))
      {
        // -1 reaches the "All users" shortcut. Any other id must resolve through GetModuleById, or
        // reading ModuleDefId throws.
        if (moduleInstanceId == -1) //Default 
          return GetModuleDefinitionAccessPermissionRoles(-1);
        else
          return GetModuleDefinitionAccessPermissionRoles(ASPNetPortal.PortalSettings.GetModuleById(moduleInstanceId).ModuleDefId);
      }
      else if (reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleTypeEditor))
      {
        if (moduleInstanceId == -1) //Default
          return GetModuleDefinitionEditPermissionRoles(-1);
        else
          return GetModuleDefinitionEditPermissionRoles(ASPNetPortal.PortalSettings.GetModuleById(moduleInstanceId).ModuleDefId);
      }
      else if (reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleInstanceViewer))
        return GetAuthorizedAccessRolesForSingleModuleInstance(moduleInstanceId);
      else if (reason.Equals(PortalSecurity.RightsNotApplicableReason.ModuleInstanceEditor))
        return GetEditorsForSingleMenuInstance(moduleInstanceId);
      // NoReason, or several bits combined into one value, matches none of the branches and
      // returns "".
      return "";
    }
    #endregion

    #region Internal methods
    /// <summary>
    /// Returns the OR of one bit per right the lowered role lacks. It always checks the four tab
    /// and module-type rights, and checks the two instance rights only when
    /// checkInstancePermissions is true. For example, role "editors" with tab viewers
    /// "Admins;Editors", tab editors "Admins" and both module-type lists "All users" yields
    /// TabEditor (0x2).
    /// </summary>
    internal static PortalSecurity.RightsNotApplicableReason CheckEffectiveModuleRights(int moduleId, string roleName, bool checkInstancePermissions)
    {
      string ourRoleName = roleName.ToLower();
      Functions.WriteToTrace("CheckEffectiveModuleRights moduleId", "" + moduleId);
      Functions.WriteToTrace("CheckEffectiveModuleRights roleName", ourRoleName);
      Functions.WriteToTrace("CheckEffectiveModuleRights checkInstancePermissions", "" + checkInstancePermissions);

      // The tab rights are always taken from the request's active tab, not from the tab the module
      // sits on, so the PortalSettings must be present in HttpContext.Items.
      PortalSettings pSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
      ModuleSettings mSettings = ASPNetPortal.PortalSettings.GetModuleById(moduleId);
      PortalSecurity.RightsNotApplicableReason reasons = RightsNotApplicableReason.NoReason;
      string tabViewers = GetTabAccessAuthorizedRoles(pSettings.ActiveTab.TabId);
      string tabEditors = GetTabAuthorizedEditors(pSettings.ActiveTab.TabId);
      Functions.WriteToTrace("CheckEffectiveModuleRights tabViewers", tabViewers);
      Functions.WriteToTrace("CheckEffectiveModuleRights tabEditors", tabEditors);
      // When no module is found for moduleId, both module-type lists default to every role, so no
      // module-type bit can be set.
      string moduleTypeViewers = allUsersConstant;
      string moduleTypeEditors = allUsersConstant;
      if (mSettings != null)
      {
        moduleTypeViewers = GetModuleDefinitionAccessPermissionRoles(mSettings.ModuleDefId);
        moduleTypeEditors = GetModuleDefinitionEditPermissionRoles(mSettings.ModuleDefId);
      }
      Functions.WriteToTrace("CheckEffectiveModuleRights moduleTypeViewers", moduleTypeViewers);
      Functions.WriteToTrace("CheckEffectiveModuleRights moduleTypeEditors", moduleTypeEditors);
      
      // Matching is a case-insensitive comparison with whole entries of the role list. Any occurrence of "all
      // users" grants the right to every role.
      bool isTabViewer = tabViewers.ToLower().IndexOf(allUsersConstant) > -1 || ContainsRole(tabViewers, ourRoleName);
      bool isTabEditor = tabEditors.ToLower().IndexOf(allUsersConstant) > -1 || ContainsRole(tabEditors, ourRoleName);
      Functions.WriteToTrace("CheckEffectiveModuleRights isTabViewer", "" + isTabViewer);
      Functions.WriteToTrace("CheckEffectiveModuleRights isTabEditor", "" + isTabEditor);
      
      bool isModuleTypeViewer = moduleTypeViewers.ToLower().IndexOf(allUsersConstant) > -1 || ContainsRole(moduleTypeViewers, ourRoleName);
      bool isModuleTypeEditor = moduleTypeEditors.ToLower().IndexOf(allUsersConstant) > -1 || ContainsRole(moduleTypeEditors, ourRoleName);
      Functions.WriteToTrace("CheckEffectiveModuleRights isModuleTypeViewer", "" + isModuleTypeViewer);
      Functions.WriteToTrace("CheckEffectiveModuleRights isModuleTypeEditor", "" + isModuleTypeEditor);
      
      // A bit is set only for a right the role lacks, so a result of NoReason means every checked
      // right is held.
      if (!isTabViewer) reasons |= RightsNotApplicableReason.TabViewer;
      if (!isTabEditor) reasons |= RightsNotApplicableReason.TabEditor;
      if (!isModuleTypeViewer) reasons |= RightsNotApplicableReason.ModuleTypeViewer;
      if (!isModuleTypeEditor) reasons |= RightsNotApplicableReason.ModuleTypeEditor;

      // By default both instance lists allow every role, so with moduleId -1 neither instance bit
      // can be set.
      if (checkInstancePermissions)
      {
        // By default, use universal access flags accessibility
        string instanceViewers = allUsersConstant;
        string instanceEditors = allUsersConstant;
        // If a valid relevant moduleId exists
        if (moduleId != -1)
        {
          // The viewer lookup is cached and maps a null list to every role. The editor lookup is
          // not cached and maps a null list to none.
          instanceViewers = GetAuthorizedAccessRolesForSingleModuleInstance(moduleId);
          instanceEditors = GetEditorsForSingleMenuInstance(moduleId);
        }
        Functions.WriteToTrace("CheckEffectiveModuleRights instanceViewers", instanceViewers);
        Functions.WriteToTrace("CheckEffectiveModuleRights instanceEditors", instanceEditors);
        bool isModuleInstanceViewer = instanceViewers.ToLower().IndexOf(allUsersConstant) > -1 || ContainsRole(instanceViewers, ourRoleName);
        bool isModuleInstanceEditor = instanceEditors.ToLower().IndexOf(allUsersConstant) > -1 || ContainsRole(instanceEditors, ourRoleName);
        Functions.WriteToTrace("CheckEffectiveModuleRights isModuleInstanceViewer", "" + isModuleInstanceViewer);
        Functions.WriteToTrace("CheckEffectiveModuleRights isModuleInstanceEditor", "" + isModuleInstanceEditor);
        if (!isModuleInstanceViewer) reasons |= RightsNotApplicableReason.ModuleInstanceViewer;
        if (!isModuleInstanceEditor) reasons |= RightsNotApplicableReason.ModuleInstanceEditor;
      }
      // Traces the result's enum name, which GetName finds only when exactly one bit (or none) is
      // set.
      Functions.WriteToTrace("CheckEffectiveModuleRights result", Enum.GetName(reasons.GetType(), reasons));
      return reasons;
    }

    // Returns the authorized roles for a module definition
    public static string GetModuleDefinitionAccessPermissionRoles(int moduleDefId)
    {
      // -1 means no module definition and grants access to every role. That is how
      // GetRequiredRolesForPermissionConflict resolves the default instance.
      if (moduleDefId == -1)
        return "All users";

      ASPNetPortal.PortalSettings currentPortalSettings = ASPNetPortal.PortalSettings.Current;
      string roles = null;
      if (currentPortalSettings != null)
        roles = currentPortalSettings.Items["GetModuleDefinitionAccessPermissionRoles" + moduleDefId] as string;
      // As in the tab lookup, an empty cached string is treated as missing and queried again.
      if (roles == null || roles.Length == 0)
      {
        // This uncached branch also needs the PortalSettings in HttpContext.Items for the portal
        // id, separate from the PortalSettings.Current object used for caching.
        PortalSettings pSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
        SqlConnection myConnection = ASPNetPortal.Connections.Portal;
        SqlCommand myCommand = new SqlCommand("GetAccessRoles", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;

        // Add Parameters to SPROC
        SqlParameter parameterModuleDefId = new SqlParameter("@ModuleDefID", SqlDbType.Int, 4);
        parameterModuleDefId.Value = moduleDefId;
        myCommand.Parameters.Add(parameterModuleDefId);

        SqlParameter parameterPortalId = new SqlParameter("@PortalID", SqlDbType.Int, 4);
        parameterPortalId.Value = pSettings.PortalId;
        myCommand.Parameters.Add(parameterPortalId);

        SqlParameter parameterAccessRoles = new SqlParameter("@AccessRoles", SqlDbType.NVarChar, 256);
        parameterAccessRoles.Direction = ParameterDirection.Output;
        myCommand.Parameters.Add(parameterAccessRoles);

        myConnection.Open();
        myCommand.ExecuteNonQuery();
        myConnection.Close();
        // A DBNull output becomes "" through ToString, and the next call queries again because an
        // empty value is not reused.
        roles = parameterAccessRoles.Value.ToString();
        if (currentPortalSettings != null)
          currentPortalSettings.Items["GetModuleDefinitionAccessPermissionRoles" + moduleDefId] = roles;
      }
      return roles;
    }
    #endregion
  }
}
