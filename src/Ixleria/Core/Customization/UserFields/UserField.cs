/*
 * Holds one user field of an entity: its column, editor control, current value, required flag,
 * display name, group and placement. The constructor sets all of these, and afterwards only
 * Entity, UfValue, EditorControlName and PlacementType can change through setters. The display
 * name is localized on each read through Translator. Update hands the whole object to
 * UserFields.Services. Text turns the stored value into a readable label by loading the column's
 * lookup table through UserFieldsDB and matching UfValue against that table's first column.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core.Localization;
namespace Ixleria.Core.Customization.UserFields {

	/// <summary>
	/// class UserField, used to assotiate an entity to a collection user fields.
    /// <para> The column bol Required, as the name said, determines if the field
    /// is required for the class.
    /// </para>
	/// </summary>
	public class UserField 
	{

		/// <summary>
		/// member variables
		/// </summary>
		private IKeyEntity entity;
        
        private bool required;
		private string fieldName;
		private string columnName;

        private NullableInt m_groupId;
        private string m_groupName;
        private NullableInt m_groupOrderBy;
		private string ufValue;
        private string editorControlName;
        private int m_placementType;
        #region properties
        public bool Required
        {
            get { return required; }

        }

        public string FieldName
        {
            // The stored name goes through Translator.ReturnLocString on every read, not once in
            // the constructor, so the result is whatever Translator returns at read time.
            get { return Translator.ReturnLocString(fieldName); }
        }

        public IKeyEntity Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        public string ColumnName
        {
            get { return columnName; }
        }

        public NullableInt GroupId
        {
            get { return m_groupId; }
        }

        public string GroupName
        {
            get { return m_groupName; }
        }

        public NullableInt GroupOrderBy
        {
            get { return m_groupOrderBy; }
        }

        public string UfValue
        {
            get { return ufValue; }
            set { ufValue = value; }
        }
        public string EditorControlName
        {
            get { return editorControlName; }
            set { editorControlName = value; }
        }
        public int PlacementType
        {
            get { return m_placementType; }
            set { m_placementType = value; }
        }

        #endregion
		/// <summary>
		/// Constructor
		/// </summary>
        public UserField(IKeyEntity Entity, string ColumnName,string EditorControlName, string UfValue,
            bool Required, string FieldName, NullableInt GroupId, string GroupName, NullableInt GroupOrderBy, int PlacementType)
		{
            this.required = Required;
            this.fieldName = FieldName;
			this.entity = Entity;
            this.columnName = ColumnName;
            this.editorControlName = EditorControlName;
			this.ufValue = UfValue;
            this.m_placementType = PlacementType;
            this.m_groupId = GroupId;
            this.m_groupName = GroupName;
            this.m_groupOrderBy = GroupOrderBy;
		}
        /// <summary>
        /// Update method for UserField
        /// </summary>
        public void Update()
        {
            // No change tracking is kept, so every call hands over the whole current state of this
            // instance.
            UserFields.Services.Update(this);
        }



        /// <summary>
        /// Static form for callers that only have a column name; it returns null when the lookup
        /// procedure yields no result set.
        /// </summary>
        public static DataTable GetLookUpTablesByColumnName(string ColumnName)
        {
            return UserFieldsDB.GetLookUpTablesByColumnName(ColumnName);
        }
        /// <summary>
        /// Instance form that looks up this field's own column.
        /// </summary>
        public DataTable GetLookUpTablesByColumnName()
        {
          DataTable dt= GetLookUpTablesByColumnName(columnName);
          return dt;
        }
        /// <summary>
        /// Returns null without touching the database when either the key column name or the stored
        /// value is empty, so an unset field yields no row.
        /// </summary>
        public DataRow GetLookUpRowByPrimaryKey(string PrimaryKeyColumn)
        {
            DataRow dr;
            if (PrimaryKeyColumn.Length > 0 && ufValue.Length > 0)
            {
                dr = UserFieldsDB.GetLookUpRowByColumnNameAndPrimaryKey(columnName, PrimaryKeyColumn, ufValue);
            }
            else
            {
                dr = null;
            }
            return dr;
        }
        /// <summary>
        /// Column 0 of the lookup table is taken as the key and column 1 as the label. With an
        /// integer key column and UfValue '7;9' mapping to 'Open' and 'Closed', the result is
        /// 'Open, Closed, ' from the concatenated row the DB helper builds. A missing table, a
        /// single-column table or an unmatched value gives an empty string. Each read runs the
        /// lookup procedure twice, once here and once inside the row lookup.
        /// </summary>
        public string Text
        {
            get
            {
                DataTable dt = GetLookUpTablesByColumnName();

                // At least two columns are needed because the key and the label come from
                // different positions.
                if (dt != null && dt.Columns.Count > 1)
                {
                    DataRow dr = GetLookUpRowByPrimaryKey(dt.Columns[0].ColumnName);
                    if (dr != null)
                        return Convert.ToString(dr[dt.Columns[1].ColumnName]);
                }
                return String.Empty;
            }
        }
	}
}
