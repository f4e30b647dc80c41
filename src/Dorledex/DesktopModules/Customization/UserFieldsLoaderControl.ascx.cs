/*
 * Loads the user-defined fields for an entity or an external type and builds one control per
 * field: an editor in Edit or Search mode, or a label and value span in Display mode. It then lays
 * them out, group by group, in a table placed inside MainUDFDIV. The GetUserFields overloads all
 * end in the five-argument version, which fills ControlsList with (UserField, control) pairs and
 * BaseControls, then calls CreateUserFields. SaveUserFields and GetXMLFromUserFields later walk
 * the same ControlsList to read editor values back, so GetUserFields must run earlier in the same
 * request. Subclasses can override AddCustomDisplayFunctionality and CreateUserFields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Configuration;
using System.Reflection;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using ASPNetPortal;
using ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls;
using Ixleria.Core.Customization.UserFields;
using Ixleria.Core;
using Dorledex.Core;
using Dorledex.DesktopModules.Campaigns.ReportDefinitionControls;
using Contacts.publicentities;
using Contacts.services;

using Ixleria.Torlafen.Contacts.DataLayer;

namespace Dorledex.DesktopModules.Customization
{
	public abstract class UserFieldsLoaderControl : ASPNetPortal.PortalModuleControl
	{
    /// <summary>
    /// Both app settings must be present, because Trim runs on them when the class is first used;
    /// SaveUserFields also needs both to be non-empty.
    /// </summary>
    private static string UFRelationField = System.Configuration.ConfigurationSettings.AppSettings["UFRelatedField"].Trim();
    
    private static string UFRelatedFieldPerson = System.Configuration.ConfigurationSettings.AppSettings["UFRelatedFieldPerson"].Trim();

    /// <summary>
    /// Bucket for the fields of one group; CompareTo lets ArrayList.Sort order buckets by
    /// GroupOrderBy.
    /// </summary>
    private class Group : IComparable
    {
      private ArrayList m_UserFields = new ArrayList();
      private Ixleria.Torlafen.Activities.Shared.NullableInt m_GroupId;
      private int m_GroupOrderBy;
      private string m_GroupName;

      public virtual int GroupOrderBy
      {
        get { return m_GroupOrderBy; }
        set { m_GroupOrderBy = value; }
      }

      public virtual Ixleria.Torlafen.Activities.Shared.NullableInt GroupId
      {
        get { return m_GroupId; }
        set { m_GroupId = value; }
      }

      public virtual string GroupName
      {
        get { return m_GroupName; }
        set { m_GroupName = value; }
      }

      public virtual ArrayList UserFields
      {
        get { return m_UserFields; }
        set { m_UserFields = value; }
      }

      #region IComparable Members

      /// <summary>
      /// Throws InvalidCastException for anything that is not a Group. Equal GroupOrderBy values
      /// leave the relative order of those groups unspecified.
      /// </summary>
      public int CompareTo(object obj)
      {
        Group item = (Group)obj;
        return m_GroupOrderBy.CompareTo(item.GroupOrderBy);
      }
      #endregion
    }

    protected HtmlGenericControl MainUDFDIV;
    /// <summary>
    /// Keyed by ColumnName through Hashtable.Add, so a second GetUserFields call on the same
    /// instance with the same columns in Edit or Search mode throws ArgumentException.
    /// </summary>
    public Hashtable BaseControls = new Hashtable();
		/// <summary>
		/// Each entry is a Pair with First = UserField and Second = the control built for it;
		/// entries are appended in load order.
		/// </summary>
		protected ArrayList ControlsList = new ArrayList();
    /// <summary>
    /// When set, only fields whose ColumnName is a key are shown; the stored values are ignored.
    /// </summary>
    private Hashtable _VisibleUserFields = null;
    private IKeyEntity _entityKey = null;
    private ExternalTypes _externalType = ExternalTypes.NoExternalType;
    private DisplayMode _displayMode;
    private short _TabIndex = 0;

    public Hashtable VisibleUserFields
    {
      get { return _VisibleUserFields; }
      set { _VisibleUserFields = value; }
    }

    public IKeyEntity EntityKey
    {
      get { return _entityKey; }
      set { _entityKey = value; }
    }

    /// <summary>
    /// Write-only, and GetUserFields overwrites it with its own argument.
    /// </summary>
    public ExternalTypes ExternalType
    {
      set { this._externalType = value; }
    }

    public DisplayMode DisplayMode
    {
      get { return this._displayMode; }
      set
      {
        // Enum.IsDefined rejects integers cast to DisplayMode that match no member.
        if (Enum.IsDefined(typeof(DisplayMode), value))
          this._displayMode = value;
        else
          throw new Exception("Invalid input value");
      }
    }

    /// <summary>
    /// Starting tab index; CreateUserFields adds 50 for each control that accepts it, so a start of
    /// 0 gives 0, 50, 100 and so on.
    /// </summary>
    public short TabIndex
    {
      get { return _TabIndex; }
      set { this._TabIndex = value; }
    }

    /// <summary>
    /// Buckets ControlsList by group, sorts the buckets and renders each one as a caption row, a
    /// two-column content row and an optional spacer row.
    /// </summary>
    protected virtual void CreateUserFields(bool showGroupHeader)
    {
      short TabIndex = this.TabIndex;

      SortedList hashTab = new SortedList(5);
      foreach (Pair pair in ControlsList)
      {
        Control link = pair.Second as Control;
        UserField uf = pair.First as UserField;

        // Fields without a group share the key int.MaxValue, so they all fall into one bucket with
        // no caption.
        object key = int.MaxValue;
        if (!uf.GroupId.IsNull) key = uf.GroupId.ToInt();

        Group group = null;
        // The first field seen for a key sets the bucket's name and order; later fields of that
        // group only add their pair.
        if (!hashTab.Contains(key))
        {
          group = new Group();
          group.GroupId = uf.GroupId;
          group.GroupName = uf.GroupName;
          group.GroupOrderBy = uf.GroupOrderBy.ToInt();
          hashTab.Add(key, group);
        }
        else
        {
          group = (Group)hashTab[key];
        }

        if (pair != null)
          group.UserFields.Add(pair);
      }

      // Sorting by GroupOrderBy replaces the SortedList's key order.
      ArrayList values = new ArrayList(hashTab.Values);
      values.Sort();

      // Create rows for UDFs (two columns to each row)
      HtmlTable marginsTab = new HtmlTable();
      // Set attributes
      marginsTab.Width = "100%";
      marginsTab.Border = 0;
      // Header mode adds padding of 2; otherwise padding and spacing are both 0.
      if (showGroupHeader)
      {
        marginsTab.CellPadding = 2;
        marginsTab.CellSpacing = 0;
      }
      else
        marginsTab.CellPadding = marginsTab.CellSpacing = 0;

      foreach (Group group in values)
      {
        // Add caption row
        // Render only if group is not empty
        if (showGroupHeader)
          if (!group.GroupId.IsNull)
          {
            HtmlTableRow captionRow = new HtmlTableRow();
            marginsTab.Rows.Add(captionRow);

            HtmlTableCell captionCell = new HtmlTableCell();
            captionCell.InnerText = group.GroupName;
            captionCell.Attributes.Add("align", "center");
            captionCell.Attributes.Add("class", "UDFHeader");
            captionCell.ColSpan = 2;
            captionRow.Cells.Add(captionCell);
          }

        // Each group gets one cell with a left and a right div; the two columns come from these
        // divs and their CSS classes, not from table cells.
        HtmlTableRow newRow = new HtmlTableRow();
        HtmlTableCell newCell = new HtmlTableCell();

        // Create left and right div for left and right column
        HtmlGenericControl leftColumnDIV = new HtmlGenericControl();
        HtmlGenericControl rightColumnDIV = new HtmlGenericControl();
        leftColumnDIV.Attributes.Add("class", "UDFDIVLeftColumn");
        rightColumnDIV.Attributes.Add("class", "UDFDIVRightColumn");

        int i = 1;

        foreach (Pair pair in group.UserFields)
        {
          Control link = pair.Second as Control;
          UserField uf = pair.First as UserField;
          if (link != null)
          {
            // Set TabIndex if control has it
            Type type = link.GetType();
            // Reflection finds a writable short TabIndex property, as on WebControl, so any
            // control type can take a tab index without a shared base class.
            PropertyInfo prop = type.GetProperty("TabIndex", typeof(short));
            if (prop != null && prop.CanWrite)
            {
              prop.SetValue(link, TabIndex, null);
              TabIndex += 50;
            }

            // decide which column
            int colNo = 2;

            // Two columns is the default. For fields whose entity is a business opportunity, the
            // count comes from the feature's TinyInt1 setting while that feature is enabled.
            Talteria.CRM.Core.Entities.Feature fBusinessOpportunities = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.BusinessOpportunities];
            if (fBusinessOpportunities.IsEnabled && uf.Entity != null)
            {
              ExternalTypes externalType2 = (ExternalTypes)uf.Entity.ExternalType;
              if (externalType2.Equals(ExternalTypes.BusinessOpportunity))
                colNo = Convert.ToByte(fBusinessOpportunities["BusinessOpportunity"].TinyInt1);
            }

            // colsUp is how many fields go in the left column: 5 fields and 2 columns give
            // ceil(2.5) = 3 left and 2 right; 3 columns give 2 left and 3 right. A setting of 0
            // gives infinity, which puts every field on the left.
            double colsUp = Math.Ceiling(Convert.ToDouble(group.UserFields.Count) / colNo);

            if (i <= colsUp)
            {
              // Each field sits in a div whose id is its ColumnName.
              leftColumnDIV.Controls.Add(new LiteralControl("<div id='" + uf.ColumnName + "'>"));
              leftColumnDIV.Controls.Add(link);
              leftColumnDIV.Controls.Add(new LiteralControl("</div>"));
            }
            else
            {
              rightColumnDIV.Controls.Add(new LiteralControl("<div id='" + uf.ColumnName + "'>"));
              rightColumnDIV.Controls.Add(link);
              rightColumnDIV.Controls.Add(new LiteralControl("</div>"));
            }
            i++;
          }
        }
        // Add divs to cell
        newCell.Controls.Add(leftColumnDIV);
        newCell.Controls.Add(rightColumnDIV);

        newRow.Cells.Add(newCell);
        marginsTab.Rows.Add(newRow);

        // Header mode also adds an empty line after each group.
        if (showGroupHeader)
        {
          HtmlTableRow spaceRow = new HtmlTableRow();
          HtmlTableCell spaceCell = new HtmlTableCell();
          spaceCell.InnerHtml = "<br/>";
          spaceRow.Cells.Add(spaceCell);
          marginsTab.Rows.Add(spaceRow);
        }
      }
      // Each call appends a new table, so MainUDFDIV grows with every call.
      MainUDFDIV.Controls.Add(marginsTab);     
    }

    				
		/// <summary>
		/// Load user fields for entity to table (two columns to each row)
		/// </summary>
    public void GetUserFields(IKeyEntity entity, ExternalTypes externalType)
		{
			// Defaults are sub-type 0, PlacementTypes.None and group headers shown.
			GetUserFields(entity, externalType, 0);
		}
    
    public void GetUserFields(IKeyEntity entity, ExternalTypes externalType, int externalSubType)
    {
      GetUserFields(entity, externalType, externalSubType, PlacementTypes.None);
    }

    public void GetUserFields(IKeyEntity entity, ExternalTypes externalType, int externalSubType, PlacementTypes placementType)
    {
      GetUserFields(entity, externalType, externalSubType, placementType, true);
    }
    #region GetUserFields
    /// <summary>
    /// Load user fields for entity to table (two columns to each row)
    /// </summary>
    public void GetUserFields(IKeyEntity entity, ExternalTypes externalType, int externalSubType, PlacementTypes placementType, bool showGroupHeader)
    {
      this._entityKey = entity;
      this._externalType = externalType;
      UserField[] userFields = new UserField[] { };

      // Loads by external type only when no entity is given; otherwise loads by entity key. With
      // neither, the list stays empty.
      if (_entityKey == null && _externalType != ExternalTypes.NoExternalType)
        userFields = Services.Load(_externalType, externalSubType, placementType);
      else if (_entityKey != null)
        userFields = Services.Load(_entityKey, externalSubType, placementType);

      // Search mode replaces whatever was loaded with the search field set.
      if (this.DisplayMode == DisplayMode.Search)
        userFields = Services.LoadSearch();

      if (VisibleUserFields != null)
      {
        // Filter invisible user fields
        ArrayList alVisibleUserFields = new ArrayList();
        // Keeps only fields whose ColumnName is a key of VisibleUserFields, preserving load order.
        foreach (UserField uf in userFields)
          if (VisibleUserFields.ContainsKey(uf.ColumnName))
            alVisibleUserFields.Add(uf);
        userFields = (UserField[])alVisibleUserFields.ToArray(typeof(UserField));
      }

      // Create ASP controls
      int counter = 0;
      // counter counts only the pairs added in this call, so generated IDs run UDField0, UDField1
      // and so on without gaps.
      foreach (UserField uf in userFields)
      {
        Control loadedControl = null;
        // Fields without an editor path get no loaded control: Edit and Search skip them, while
        // Display still shows their raw value.
        if (!Dorledex.Core.StringFunctions.IsEmptyString(uf.EditorControlName))
          loadedControl = this.LoadControl(uf.EditorControlName);

        switch (DisplayMode)
        {
          #region Edit
          case DisplayMode.Edit:
            if (loadedControl != null)
            {
              ReportDefinitionBaseControl control = loadedControl as ReportDefinitionBaseControl;

              if (control != null)
              {
                // Registers the inner control under the column name so callers can reach it
                // directly.
                BaseControls.Add(uf.ColumnName, control.BaseControl);
                control.Entity = uf.Entity;
                control.GetLookupFromUserField(uf);
                control.Caption = uf.FieldName;
                control.Required = uf.Required;

                // Values are set only on first load; on postback the control keeps what the user
                // posted. List boxes get an array split on ';', so "A;B;" becomes {"A","B",""}.
                if (!Page.IsPostBack)
                  if (loadedControl is ReportDefinitionListBoxExControl)
                  {
                    string[] ufValues = uf.UfValue.Split(new char[] { ';' });
                    control.ControlValue = ufValues;
                  }
                  else
                    control.ControlValue = uf.UfValue;

                // The ID is built from ClientID and the position, so it stays the same across
                // postbacks only if the same fields load in the same order.
                control.ID = this.ClientID + "_UDField" + counter;

                Pair pair = new Pair(uf, control);
                ControlsList.Add(pair);
                counter++;
              }
            }
            break;
          #endregion
          #region Display
          // Builds a read-only span of caption plus value; the value text depends on the editor
          // type the field would use.
          case DisplayMode.Display:
            #region Init vars
            Control loadedLabelControl = null;

            string newLabelFieldStyle = "UDFlabelDisplay";
            string labelValue = uf.UfValue;

            Label label = new Label();
            Literal literal = new Literal();

            label.CssClass = "UDFlabelDisplay";
            label.Text = uf.FieldName;
            literal.ID = uf.ColumnName;
            #endregion
            if (Dorledex.Core.StringFunctions.IsEmptyString(uf.Text))
            {
              // Boolean editors show localized yes or no through TranslateBoolToCzech.
              if (loadedControl is ReportDefinitionBoolControl || loadedControl is ReportDefinitionBoolCheckBoxControl)
                literal.Text = HttpUtility.HtmlEncode(TranslateBoolToCzech(uf.UfValue));
              else if (loadedControl is ReportDefinitionAddressKeysControl ||
                loadedControl is ReportDefinitionActivitiesControl ||
                loadedControl is ReportDefinitionFirmCategoryControl ||
                loadedControl is ReportDefinitionPersonCategoryControl)

                if (loadedControl is ReportDefinitionFirmCategoryControl || loadedControl is ReportDefinitionPersonCategoryControl)
                  literal.Text = HttpUtility.HtmlEncode(GetCategoryDescriptions(loadedControl, uf.UfValue));
                else
                  literal.Text = HttpUtility.HtmlEncode(uf.UfValue.Replace(";", "; "));
              else if (loadedControl is ReportDefinitionSubResource)
                literal.Text = HttpUtility.HtmlEncode(GetResourceAndSubResourceName(uf.UfValue));
              else if (loadedControl is ReportDefinitionFirmRelationControl)
              {
                // Firm relations are stored as XML: when all three parts are empty the text is
                // empty, otherwise it reads "firms, list" with the note on a new line in a
                // normal-weight span.
                FirmRelationControlData frc = new FirmRelationControlData();
                if (labelValue != string.Empty)
                {
                  frc = FirmRelationControlData.FromXml(labelValue);

                  if (frc.TripleWebServiceLookupFirms == string.Empty && frc.TripleDDList == string.Empty && frc.TripleNote == string.Empty)
                    literal.Text = HttpUtility.HtmlEncode(frc.TripleWebServiceLookupFirms + frc.TripleDDList + frc.TripleNote);
                  else
                    literal.Text = HttpUtility.HtmlEncode(frc.TripleWebServiceLookupFirms) + ", " + HttpUtility.HtmlEncode(frc.TripleDDList) + "<br/><span style='font-weight:normal !important;width:100%;'>" + HttpUtility.HtmlEncode(frc.TripleNote) + "</span>";
                }
                else
                {
                  frc = new FirmRelationControlData(string.Empty, string.Empty, string.Empty);
                  literal.Text = HttpUtility.HtmlEncode(frc.TripleWebServiceLookupFirms + frc.TripleDDList + frc.TripleNote);
                }

              }
              else
                literal.Text = HttpUtility.HtmlEncode(uf.UfValue);

              // Load additional controls for display mode
              loadedLabelControl = AddCustomDisplayFunctionality(uf, ref newLabelFieldStyle, ref labelValue);
            }
            else
              literal.Text = uf.Text;
            

            // Create simple user field
            HtmlGenericControl span = new HtmlGenericControl("span");
            HtmlGenericControl div = new HtmlGenericControl("div");

            span.Controls.Add(label);
            span.Controls.Add(new LiteralControl("<div class='UDFValue'>"));
            span.Controls.Add(literal);

            span.Controls.Add(new LiteralControl("</div>"));

            // When the hook returned a control, its labelValue replaces the encoded text as given,
            // and the control is placed between non-breaking spaces after the value.
            if (loadedLabelControl != null)
            {
              literal.Text = labelValue;
              label.CssClass = newLabelFieldStyle;
              span.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
              span.Controls.Add(loadedLabelControl);
              span.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
            }
            span.Controls.Add(new LiteralControl("<br />"));
            Pair pair2 = new Pair(uf, span);
            ControlsList.Add(pair2);
            counter++;
            break;
          #endregion
          #region Search
          // Search mode builds editors exactly as Edit mode does; only saving and query building
          // treat the two modes differently.
          case DisplayMode.Search:
            if (loadedControl != null)
            {
              ReportDefinitionBaseControl searchControl = loadedControl as ReportDefinitionBaseControl;
              
              if (searchControl != null)
              {
                BaseControls.Add(uf.ColumnName, searchControl.BaseControl);
                searchControl.Entity = uf.Entity;
                searchControl.GetLookupFromUserField(uf);
                searchControl.Caption = uf.FieldName;
                searchControl.Required = uf.Required;

                if (!Page.IsPostBack)
                  if (loadedControl is ReportDefinitionListBoxExControl)
                  {
                    string[] ufValues = uf.UfValue.Split(new char[] { ';' });
                    searchControl.ControlValue = ufValues;
                  }
                  else
                    searchControl.ControlValue = uf.UfValue;

                searchControl.ID = this.ClientID + "_UDField" + counter;

                Pair pair = new Pair(uf, searchControl);
                ControlsList.Add(pair);
                counter++;
              }
            } 
            break;
          #endregion
        }
      }
      
      // Create user fields
      CreateUserFields(showGroupHeader);      
    }

    #endregion

    /// <summary>
    /// Trims and lower-cases the input to match "true" or "false" and returns the matching resource
    /// string; any other value, including null, comes back unchanged and untrimmed.
    /// </summary>
    private string TranslateBoolToCzech(string booleanValue)
    {
      string originalValue = booleanValue;
      // set format         
      if (booleanValue != null)
        booleanValue = booleanValue.Trim().ToLower();

      // look for yes and no words

      if (booleanValue == "true")
        return PortalGlobals.GlobalResourceManager["DEFAULT_Yes"];
      else if (booleanValue == "false")
        return PortalGlobals.GlobalResourceManager["DEFAULT_No"];

      return originalValue;
    }

    /// <summary>
    /// Splits the ';'-separated codes and joins each category's description, or its code when the
    /// description is empty, with ", ". Unknown codes are skipped and the result keeps a trailing
    /// ", ": "A;B", where only A has the description Alpha, gives "Alpha, B, ".
    /// </summary>
    private string GetCategoryDescriptions(Control loadedControl, string ufValue)
    {
      // get descriptions from code list
      if (loadedControl is ReportDefinitionFirmCategoryControl)
      {
        string categories = string.Empty;
        string[] splitString = ufValue.Split(new char[] { ';' });
        FirmCategory fCategory;

        foreach (string item in splitString)
        {
          fCategory = FirmCategoryServices.GetFirmCategoryByCode(item);

          if (fCategory != null)
            if (fCategory.Description != string.Empty)
              categories += fCategory.Description + ", ";
            else
              categories += fCategory.Code + ", ";
        }

        return categories;
      }

      if (loadedControl is ReportDefinitionPersonCategoryControl)
      {
        string categories = string.Empty;
        string[] splitString = ufValue.Split(new char[] { ';' });
        PersonCategory fCategory;

        foreach (string item in splitString)
        {
          fCategory = PersonCategoryServices.GetPersonCategoryByCode(item);

          if (fCategory != null)
            if (fCategory.Description != string.Empty)
              categories += fCategory.Description + ", ";
            else
              categories += fCategory.Code + ", ";
        }

        return categories;
      }
      return string.Empty;
    }

    /// <summary>
    /// Expects "resourceId;subResourceId": "12;34" gives the name of resource 12, then ", " and the
    /// name of sub-resource 34. An empty part is skipped, and a part that is not an integer makes
    /// int.Parse throw FormatException.
    /// </summary>
    private string GetResourceAndSubResourceName(string ufValue)
    {
      string retVal = string.Empty;

      string[] ufSplit = ufValue.Split(new char[] { ';' });

      if (ufSplit.Length > 0 && ufSplit[0] !=string.Empty)
      {
        int id = int.Parse(ufSplit[0]);
        
        retVal = retVal + global::Pharma.Services.ResourceServices.DBGetResourceNameById(id);
      }
      if (ufSplit.Length > 1 && ufSplit[1] != string.Empty)
      {
        int id = int.Parse(ufSplit[1]);
        string resource = global::Pharma.Services.ResourceServices.DBGetSubResourceNameById(id);

        if (resource != string.Empty)
          retVal = retVal + ", " + resource;
      }

      return retVal;
    }

    /// <summary>
    /// Default hook adds nothing; overrides return a control to show beside the value and can set
    /// the style and value.
    /// </summary>
    protected virtual Control AddCustomDisplayFunctionality(UserField uf, ref string newLabelFieldStyle, ref string processedValue)
    {
      // Load additional control to each case
      return null;
    }

    /// <summary>
    /// Writes each editor's value back to its UserField and calls Update; Display-mode spans are
    /// skipped because they are not ReportDefinitionBaseControl.
    /// </summary>
    public virtual void SaveUserFields()
    {
      foreach (Pair pair in ControlsList)
      {
        UserField userField = pair.First as UserField;
        ReportDefinitionBaseControl control = pair.Second as ReportDefinitionBaseControl;

        if (control != null && userField != null)
        {
          string value = Convert.ToString(control.ControlValue);

          // List box values are joined with a trailing ';', so {"A","B"} is saved as "A;B;".
          if (control is ReportDefinitionListBoxExControl)
          {
            string rVal = string.Empty;
            foreach (object item in (Array)control.ControlValue)
              rVal += item + ";";
            
            value = rVal;
          }

          // The same check runs for every pair, so when either setting is empty the first editor
          // throws before any field is updated.
          if (UFRelationField != null && UFRelationField.Length > 0 &&
              UFRelatedFieldPerson != null && UFRelatedFieldPerson.Length > 0)
          {
            // An empty value in either key column, matched case-insensitively, gets a generated
            // key "CRM-" + yyyyMMdd + "-" + the first seven hex digits of a new GUID with its
            // hyphens removed; month 3 is padded to "03".
            if (userField.ColumnName.ToLower() == UFRelationField.ToLower() || userField.ColumnName.ToLower() == UFRelatedFieldPerson.ToLower())
              if (value == null || (value != null && value.Length == 0))
              {
                string date = "";
                date = DateTime.Now.Year.ToString() + (DateTime.Now.Month.ToString().Length == 1 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString()) + (DateTime.Now.Day.ToString().Length == 1 ? "0" +DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString());

                string guid;
                guid = Guid.NewGuid().ToString();
                string[] splitter = guid.Trim('{', '}').Split('-');
                guid = String.Join("", splitter);
                guid = guid.Substring(0, 7);

                value = "CRM-" + date + "-" + guid;
              }
          }
          else
            throw new Exception("No key fields for integration specified. Contacts cannot be transfered between CRM and Money S3.");

          if (value != null)
          {
            // A value containing the drop-down default marker is cleared, and leading or trailing
            // '%' are then stripped.
            if (value.IndexOf(Dorledex.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionDropDownControl.DefaultDropDownValue) > -1) value = "";
            value = value.Trim('%'); // trim sql wildcards
          }

          // Fields without their own entity are saved against the key given to GetUserFields.
          if (userField.Entity == null && _entityKey != null)
            userField.Entity = _entityKey;

          userField.UfValue = value;
          userField.Update();
        }
      }
    }

    /// <summary>
    /// Builds a search condition from the editors: each field's XML fragment is followed by "AND",
    /// and the trailing three characters are removed at the end, so fragments X and Y give "XANDY".
    /// </summary>
    public virtual string GetXMLFromUserFields()
    {
      string retval = string.Empty;
      foreach (Pair pair in ControlsList)
      {
        UserField userField = pair.First as UserField;
        ReportDefinitionBaseControl control = pair.Second as ReportDefinitionBaseControl;

        if (control != null && userField != null)
        {
          string value = Convert.ToString(control.ControlValue);

          if (control is ReportDefinitionListBoxExControl)
          {
            string rVal = string.Empty;
            foreach (object item in (Array)control.ControlValue)
              rVal += item + ";";

            value = rVal;
          }

          if (UFRelationField != null && UFRelationField.Length > 0 &&
              UFRelatedFieldPerson != null && UFRelatedFieldPerson.Length > 0)
          {
            // In Search mode no key is generated and missing key settings do not throw, so an
            // empty key field is simply not searched on.
            if (userField.ColumnName.ToLower() == UFRelationField.ToLower() || userField.ColumnName.ToLower() == UFRelatedFieldPerson.ToLower())
              if (DisplayMode != DisplayMode.Search && (value == null || (value != null && value.Length == 0)))
              {
                string date = "";
                date = DateTime.Now.Year.ToString() + (DateTime.Now.Month.ToString().Length == 1 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString()) + (DateTime.Now.Day.ToString().Length == 1 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString());

                string guid;
                guid = Guid.NewGuid().ToString();
                string[] splitter = guid.Trim('{', '}').Split('-');
                guid = String.Join("", splitter);
                guid = guid.Substring(0, 7);

                value = "CRM-" + date + "-" + guid;
              }
          }
          else if (DisplayMode != DisplayMode.Search)
            throw new Exception("No key fields for integration specified. Contacts cannot be transfered between CRM and Money S3.");

          if (value != null)
          {
            if (value.IndexOf(Dorledex.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionDropDownControl.DefaultDropDownValue) > -1) value = "";
            value = value.Trim('%'); // trim sql wildcards
          }

          if (userField.Entity == null && _entityKey != null)
            userField.Entity = _entityKey;

          string xml = string.Empty;
          // "False", the unchecked boolean value, adds no condition; other values are split on ';'
          // and passed on as a list of search values.
          if (value != null && !value.Equals("False"))
            xml = ContactsDB.CreateXMLForUFSearchValueAdd(value.Split(';'), userField.ColumnName);

          if (xml.Length > 0)
            retval = retval + xml + "AND";
        }
      }
      // Trim Conditions
      if (retval.Length > 3)
        return retval.Remove(retval.Length - 3, 3);
      else
        return string.Empty;
    }

		/// <summary>
		/// The designer hook runs before the base portal module initializes.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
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

		}
	}
}
