/*
 * Builds the user-field (custom column) data of an entity for pages and search. Each Load overload
 * gets one row of values from UserFieldsDB, keyed by the entity's external type and primary id,
 * and turns every column of that row into a UserField. For each column it looks up the editor
 * control and the column's properties: required flag, display name, group, group order and
 * placement. Overloads without an entity pass a null primary id and leave UserField.Entity null,
 * and Update writes back only fields that carry an entity. The Money S3 part maps a
 * TypeOfTableItem to a user-field column named in the app settings and splits that column's stored
 * value on ';' into a Hashtable.
 */
using System;
using System.Data;
using System.Collections;

using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Core.Customization.UserFields
{
	public class Services
	{
		public Services()
		{
		}
        /// <summary>
        /// The column names are read from the app settings on every access, with the same keys that
        /// Dorledex.MoneyS3.Services.TableItemServices uses, so both classes name the same columns.
        /// </summary>
        public static string  AddressKeyFirm 
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("UFAddressKeyFirm");
            }
        }
        public static string AddressKeyPerson  
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("UFAddressKeyPerson");
            }

        }
        public static string ActivityFirm
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("UFActivityFirm");
            }
        }
        /// <summary>
        /// FirmCategory and PersonCategory have no counterpart in TableItemServices; GetColumnName
        /// uses them for the FIRMCATEGORY and PERSONCATEGORY cases.
        /// </summary>
        public static string FirmCategory
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("UFFirmCategory");
            }
        }
        public static string PersonCategory
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("UFPersonCategory");
            }
        }

        /// <summary>
        /// Get the valid (active in UF) column name for an Entity based on it TypeOfTableItem 
        /// </summary>
        public static string GetColumnName(IKeyEntity ke, Dorledex.MoneyS3.Entities.TypeOfTableItem toti)
        {
            // Only the four upper-case kinds are mapped; Unknown, AddressKey, Activity and the
            // other mixed-case kinds fall through the switch and return the empty string.
            string ColumnName = string.Empty;
            // For ADDRESS the entity is read, so ke must not be null there; an ExternalType of
            // Person picks the person address-key column and any other value, including 0, picks
            // the firm column. ACTIVITY gives the firm activity column whatever the entity's type.
            switch (toti)
            {
                // object.type check
                // Address
                case Dorledex.MoneyS3.Entities.TypeOfTableItem.ADDRESS :
                    // check for user or firm, default is firm
                    if (ke.ExternalType == (int) Torlafen.Activities.Shared.ExternalTypes.Person)
                    {
                        // Person
                        ColumnName = UserFields.Services.AddressKeyPerson;
                    }
                    else
                    {
                        // Firm
                        ColumnName = UserFields.Services.AddressKeyFirm;
                    }
                    break;
                    // Activity
                case Dorledex.MoneyS3.Entities.TypeOfTableItem.ACTIVITY:
                    ColumnName = UserFields.Services.ActivityFirm;
                    break;
                    // Firm Category
                case Dorledex.MoneyS3.Entities.TypeOfTableItem.FIRMCATEGORY:
                    ColumnName = UserFields.Services.FirmCategory;
                    break;
                    // Person Category
                case Dorledex.MoneyS3.Entities.TypeOfTableItem.PERSONCATEGORY:
                    ColumnName = UserFields.Services.PersonCategory;
                    break;
            }
            return ColumnName;
        }

        /// <summary>
        /// Get a Hashtable built from the ';' separated user value stored for an entity
        /// in the column matching the table item type.
        /// </summary>
        public static System.Collections.Hashtable GetTableItemsForEntity(IKeyEntity ke, Dorledex.MoneyS3.Entities.TypeOfTableItem toti)
        {
            // An unmapped kind yields an empty column name, which is still passed on to
            // UserFieldsDB.
            string columnName = GetColumnName(ke, toti);
            // Concatenating with string.Empty turns a null value into "" and any other object into
            // its ToString text, so the split below never gets null; a stored "A1;B2" passes
            // through unchanged.
            string values = string.Empty + GetUserValueForEntity(ke, columnName);

            Hashtable valuesTable = ASPNetPortal.Functions.GetHashTableFromString(values, ';');

            return valuesTable;
        }

        /// <summary>
        /// Retrieves the user value of a column for a specific entity
        /// </summary>
        public static object GetUserValueForEntity(IKeyEntity ke, string columnName)
        {
            object o = UserFieldsDB.GetUserValueForEntity(ke, columnName);

            return o;
        }
        
        /// <summary>
        /// get the external type from a Entity
        /// </summary>
        public static int GetExternalTypeFromKeyEntity(IKeyEntity Entity)
        {
            // A null entity gives 0, which callers then send to UserFieldsDB as the external type
            // together with a null primary id.
            if (Entity != null)
            {
                return Entity.ExternalType;
            }
            else
            {
                return (0);
            }
        }
		/// <summary>
		/// LoadAll differs from Load in calling the two-argument UserFieldsDB.Load, with no subtype
		/// or placement filter, and in keeping each value's text unchanged, including the text
		/// "null".
		/// </summary>
		public static UserField[] LoadAll(IKeyEntity Entity)
		{   
            UserField[] Fields;
			int ExternalType = GetExternalTypeFromKeyEntity(Entity);
            string PrimaryId = Entity == null ? null : Entity.PrimaryId;
			
			DataRow dr = UserFieldsDB.Load(ExternalType, PrimaryId);
            // One field per column of the returned row, none when UserFieldsDB finds no row; each
            // column fills exactly one slot, so i never passes the array's end.
            Fields = new UserField[dr == null ? 0 : dr.Table.Columns.Count];
            String editorControlName;
            DataRow datarowCP;

            int i = 0;
            if (dr != null)
            {
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    editorControlName = UserFieldsDB.GetEditorForColumnName(dc.ColumnName);
                    datarowCP = UserFieldsDB.GetColumnPropertiesByColumnName(dc.ColumnName);
                    // Required and PlacementType are cast directly, so a NULL in either property
                    // column throws InvalidCastException; Group_Id and GroupOrderBy go through
                    // their text, where a NULL becomes an empty string for NullableInt.
                    Fields[i] = new UserField(Entity, dc.ColumnName, editorControlName, dr[dc.ColumnName].ToString(), (bool)datarowCP["Required"],
                        datarowCP["FieldName"].ToString(),new NullableInt(datarowCP["Group_Id"].ToString()), datarowCP["GroupName"].ToString(), 
                        new NullableInt(datarowCP["GroupOrderBy"].ToString()), (int)datarowCP["PlacementType"]);
                    i++;
                }
            }

            return Fields;
		}
        /// <summary>
        /// Load(Entity) and Load(Entity, ExternalSubType) fill in subtype 0 and
        /// PlacementTypes.None, which the PlacementTypes enum documents as every placement.
        /// </summary>
        public static UserField[] Load(IKeyEntity Entity)
        {
            return Load(Entity, 0);
        }
        public static UserField[] Load(IKeyEntity Entity, int ExternalSubType)
        {
            return Load(Entity, ExternalSubType, default(PlacementTypes));
        }
        public static UserField[] Load(IKeyEntity Entity, int ExternalSubType, PlacementTypes PlacementType)
		{   
            UserField[] Fields;
			int ExternalType = GetExternalTypeFromKeyEntity(Entity);
            string PrimaryId = Entity == null ? null : Entity.PrimaryId;
			
            DataRow dr = UserFieldsDB.Load(ExternalType, PrimaryId ,ExternalSubType, PlacementType);
            Fields = new UserField[dr==null?0:dr.Table.Columns.Count];
            String editorControlName;
            DataRow datarowCP;
            string convertedString;
            int i = 0;
            if (dr != null)
            {
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    editorControlName = UserFieldsDB.GetEditorForColumnName(dc.ColumnName);
                    datarowCP = UserFieldsDB.GetColumnPropertiesByColumnName(dc.ColumnName);
                    convertedString = dr[dc.ColumnName].ToString();
                    // A value stored as the lower-case text "null" is shown as empty; a database
                    // NULL already gives an empty string, since DBNull.ToString returns
                    // String.Empty.
                    if (convertedString == null || convertedString.Equals("null"))
                        convertedString = "";
                    Fields[i] = new UserField(Entity, dc.ColumnName, editorControlName, convertedString,(bool) datarowCP["Required"],
                         datarowCP["FieldName"].ToString(), new NullableInt(datarowCP["Group_Id"].ToString()), datarowCP["GroupName"].ToString(),
                        new NullableInt(datarowCP["GroupOrderBy"].ToString()), (int)datarowCP["PlacementType"]);
                    i++;
                }
            }

            return Fields;
		}
        public static UserField[] LoadSearch()
        {
            UserField [] Fields;
            // Search fields come from the list of searchable columns, one UserField per row, not
            // from an entity's value row.
            DataTable columns = UserFieldsDB.GetColumnsForSearch();
            Fields = new UserField[columns == null ? 0 : columns.Rows.Count];
            String editorControlName;
            string convertedString;
            int i = 0;
            if (columns != null)
            {
                foreach (DataRow dc in columns.Rows)
                {
                    // Search uses its own editor lookup, not the one the Load overloads use for
                    // editing.
                    editorControlName = UserFieldsDB.GetEditorForColumnNameSearch(dc["ColumnName"].ToString());
                    convertedString = string.Empty;
                    if (convertedString == null || convertedString.Equals("null"))
                        convertedString = "";
                    // Only the column name, editor, Required flag, field name and group name come
                    // from the column list; the entity is a KeyEntity with id 0 and the default
                    // external type, the value is empty, and group id, group order and placement
                    // are all 0.
                    Fields[i] = new UserField(new KeyEntity(0, default(ExternalTypes)),dc["ColumnName"].ToString(), 
                        editorControlName, convertedString, (bool)dc["Required"], dc["FieldName"].ToString(), 
                        (NullableInt)0,
                       dc["GroupName"].ToString(), (NullableInt)0, 0);
                    i++;
                }
            }
            return Fields;
        }
        
        public static UserField Load(IKeyEntity Entity, string columnName)
		{   UserField Field=null;
			int ExternalType = GetExternalTypeFromKeyEntity(Entity);
            string PrimaryId = Entity == null ? null : Entity.PrimaryId;
  						
			DataRow dr = UserFieldsDB.Load(ExternalType, PrimaryId,columnName,true);

            // No row gives null. Each column overwrites Field, so when the row has more than one
            // column the field of the last column is returned.
            if (dr != null)
            {
                String editorControlName;
                DataRow datarowCP;
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    editorControlName = UserFieldsDB.GetEditorForColumnName(dc.ColumnName);
                    //Get the properties from the column
                    datarowCP = UserFieldsDB.GetColumnPropertiesByColumnName(dc.ColumnName);
                                      Field = new UserField(Entity, dc.ColumnName, editorControlName, dr[dc.ColumnName].ToString(), (bool)datarowCP["Required"],
                         datarowCP["FieldName"].ToString(), new NullableInt(datarowCP["Group_Id"].ToString()), datarowCP["GroupName"].ToString(), 
                         new NullableInt(datarowCP["GroupOrderBy"].ToString()), (int)datarowCP["PlacementType"]);
                }
            }

            return Field;
		}
        public static UserField   Load(ExternalTypes externalType, string columnName)
        {
            UserField Field = null;
            int ExternalType = (int) externalType;
            // With no entity and no primary id the returned field's Entity stays null, so Update
            // ignores this field.
            IKeyEntity Entity = null;
            string PrimaryId = null;

            DataRow dr = UserFieldsDB.Load(ExternalType, PrimaryId, columnName, true);

            if (dr != null)
            {
                String editorControlName;
                DataRow datarowCP;
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    editorControlName = UserFieldsDB.GetEditorForColumnName(dc.ColumnName);
                    //Get the properties from the column
                    datarowCP = UserFieldsDB.GetColumnPropertiesByColumnName(dc.ColumnName);
                    Field = new UserField(Entity, dc.ColumnName, editorControlName, dr[dc.ColumnName].ToString(), 
                        (bool)datarowCP["Required"],
                         datarowCP["FieldName"].ToString(), new NullableInt(datarowCP["Group_Id"].ToString()), datarowCP["GroupName"].ToString(),
                         new NullableInt(datarowCP["GroupOrderBy"].ToString()), (int)datarowCP["PlacementType"]);
                }
            }

            return Field;
        }
        /// <summary>
        /// The ExternalTypes overloads default the same way as the entity ones, to subtype 0 and
        /// PlacementTypes.None.
        /// </summary>
        public static UserField[] Load(ExternalTypes ExternalType)
        {
            return Load(ExternalType, 0);
        }
        public static UserField[] Load(ExternalTypes ExternalType, int ExternalSubType)
        {
            return Load(ExternalType, ExternalSubType, default(PlacementTypes));
        }
        /// <summary>
        /// Get the active columns for a feature filtered by the external type and the placement type
        /// </summary>
        /// <param name="ExternalType"></param>
        /// <param name="ExternalSubType"></param>
        /// <param name="placementType"></param>
        public static UserField[] Load(ExternalTypes ExternalType, int ExternalSubType, PlacementTypes placementType)
        {UserField [] Fields;

            // Entity stays null here too, so these fields describe the type's columns, with the
            // values of the row returned for a null primary id, and cannot be saved through
            // Update.
            IKeyEntity Entity=null;
            string PrimaryId = null;
  						
			DataRow dr = UserFieldsDB.Load(((int)ExternalType), PrimaryId,ExternalSubType, placementType);
            Fields = new UserField[dr==null?0:dr.Table.Columns.Count];
            String editorControlName;
            DataRow datarowCP;
            int i=0;
            if (dr != null)
            {
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    editorControlName = UserFieldsDB.GetEditorForColumnName(dc.ColumnName);
                    //Get the properties from the column
                    datarowCP = UserFieldsDB.GetColumnPropertiesByColumnName(dc.ColumnName);
                    Fields[i] = new UserField(Entity, dc.ColumnName, editorControlName, dr[dc.ColumnName].ToString(), (bool) datarowCP["Required"],
                         datarowCP["FieldName"].ToString(), new NullableInt(datarowCP["Group_Id"].ToString()), datarowCP["GroupName"].ToString(),
                        new NullableInt( datarowCP["GroupOrderBy"].ToString()), (int)datarowCP["PlacementType"]);
                    i++;
                }
            }

            return Fields;
		}
		
		public static void Update(UserField Field)
		{   
			// Fields without an entity are skipped with no error. The entity's external type and
			// primary id choose the row written, so the entity must have a PrimaryId, or the
			// ToString call throws NullReferenceException.
			if (Field.Entity!=null)
            {
                int ExternalType = GetExternalTypeFromKeyEntity(Field.Entity);
                UserFieldsDB.Update(ExternalType, Field.Entity.PrimaryId.ToString(), Field.ColumnName, Field.UfValue);
            }

		}

        /// <summary>
        /// Passes straight to UserFieldsDB; GetLookUpRowByColumnNameAndPrimaryKey below does the
        /// same for one row, picked by PrimaryKeyColumn and PrimaryKeyValue.
        /// </summary>
        public static DataTable GetLookUpTablesByColumnName(string ColumnName)
        {
            return UserFieldsDB.GetLookUpTablesByColumnName(ColumnName);
        }

        public static DataRow GetLookUpRowByColumnNameAndPrimaryKey(string ColumnName, string PrimaryKeyColumn, string PrimaryKeyValue)
        {
          return UserFieldsDB.GetLookUpRowByColumnNameAndPrimaryKey(ColumnName, PrimaryKeyColumn, PrimaryKeyValue);
        }

	}
}
