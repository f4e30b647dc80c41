/*
 * Provides an editable list of items, each with a key, a value and an active flag, stored in one
 * database table on top of ItemsCache. LoadItems builds a hashtable of items keyed by id_Item, and
 * SortItems re-keys them by lower-cased value; both override ItemsCache members. Read methods copy
 * what the base class returns into new ListItem objects. Each write runs its SQL and then calls
 * ReLoad, so later reads see the change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Ixleria.Invoicing.DataLayer;
using Ixleria.Invoicing.ServiceInterface;

using Ixleria.Torlafen.Activities.Shared;

using Ixleria.Core.Customization;


namespace Ixleria.Core.Customization.Lists
{
	public class GeneralSimpleList : ItemsCache, IGeneralSimpleList
	{
		protected const string SQLInsertQuery = @"INSERT INTO {0} (Value, IsActive) VALUES (@Value, @IsActive)";
		protected const string SQLLoadQuery = @"SELECT * FROM {0}";
		protected const string SQLUpDateQuery = @"UPDATE {0} SET Value=@Value, IsActive=@IsActive WHERE  id_Item=@Key";
		protected const string SQLDeleteQuery = @"DELETE FROM {0} WHERE id_Item=@Key";

		protected string tableName;
		protected string tableNameUF;

        protected string readOnlyFlagColumn;
        public string ReadOnlyFlagColumn
        {
            get { return readOnlyFlagColumn; }
            set { readOnlyFlagColumn = value; }
        }

		public GeneralSimpleList( string _tableName )
		{
			tableName = _tableName;
			tableNameUF = _tableName;
		}
		
		/// <summary>
		/// If ASPNetPortal.Functions.IsEmptyString judges the second name empty, LoadItemsDataTable
		/// reads the main table instead.
		/// </summary>
		public GeneralSimpleList(string _tableName, string _tablNameUF)
		{
			tableName = _tableName;
			if(ASPNetPortal.Functions.IsEmptyString(_tablNameUF))
				tableNameUF = _tableName;
			else
				tableNameUF = _tablNameUF;
		}
		#region Public Interface (GeneralSimpleList)
		
		/// <summary>
		/// Returns every item, active or not, as new ListItem objects rather than the instances
		/// that ListAllItems returns.
		/// </summary>
		public IListItem[] ListItems()
		{
			object[] arr = base.ListAllItems();
			IListItem[] items = new IListItem[arr.Length];
			int i = 0;
			foreach(IListItem item in arr)
				items[i++] = new ListItem(item);

			return items;
		}

		/// <summary>
		/// Works like ListItems but leaves out inactive items. If no item is active, the result is
		/// an empty array.
		/// </summary>
		public IListItem[] ListActiveItems()
		{
			object[] all = base.ListAllItems();
			ArrayList items =	new ArrayList(all.Length);
			ListItem item;
			foreach(IListItem cachedItem in all)
				if(cachedItem.IsActive)
				{
					item = new ListItem(cachedItem);
					items.Add(item);
				}
			IListItem[] arr = new IListItem[items.Count];
			items.CopyTo(arr);
			return arr;
		}

		public IListItem GetItemByKey(int key)
		{
			return new ListItem((IListItem)base.GetItemByPrimaryKey(key));
		}

		public IListItem GetItemByValue(string _value)
		{
			return new ListItem((IListItem)base.GetItemBySortKey(_value));
		}

		public bool IsItemExisting(string _value)
		{
			return base.ItemWithNameExists(_value);
		}

		/// <summary>
		/// The duplicate check runs through ItemWithNameExists before the insert. Only Value and
		/// IsActive of createdItem are written; its key is ignored, and the returned item carries
		/// the key assigned by the database.
		/// </summary>
		public IListItem CreateItem(IListItem createdItem)
		{
			
			if (IsItemExisting(createdItem.Value))
				throw new ListItemAlreadyExistsException();
			
			SqlConnection conn;
      SqlCommand sqlCom;

			string sqlQuery = string.Format(SQLInsertQuery, tableName);
			DataLayerService.GetConnectionAndCommandForSQLCommand(sqlQuery, out conn, out sqlCom);

			SqlParameter paramValue = new SqlParameter("@Value", SqlDbType.NVarChar, 512);
			paramValue.Value = createdItem.Value;
			sqlCom.Parameters.Add(paramValue);

			SqlParameter paramIsActive = new SqlParameter("@IsActive", SqlDbType.Bit);
			paramIsActive.Value = createdItem.IsActive;
			sqlCom.Parameters.Add(paramIsActive);

			conn.Open();
			int result = sqlCom.ExecuteNonQuery();
			conn.Close();

			// The reload must come first, because GetItemByValue reads the cache and not the
			// table.
			base.ReLoad();
			
			return GetItemByValue(createdItem.Value);
		}

		/// <summary>
		/// Deleting an unknown key does nothing. If the DELETE statement throws for any reason, the
		/// item is kept and marked inactive through UpDateItem instead.
		/// </summary>
		public void DeleteItem(int key)
		{
			if (!ItemWithPrimaryKeyExists(key))
				return;
			
			SqlConnection conn;
			SqlCommand sqlCom;

			string sqlQuery = string.Format(SQLDeleteQuery, tableName);
			DataLayerService.GetConnectionAndCommandForSQLCommand(sqlQuery, out conn, out sqlCom);

			SqlParameter paramKey = new SqlParameter("@Key", SqlDbType.Int);
			paramKey.Value = key; 
			sqlCom.Parameters.Add(paramKey);

			conn.Open();
            try
            {
                int result = sqlCom.ExecuteNonQuery();
            }
            catch    //Value used
            {
                // UpDateItem opens its own connection and reloads the cache, so this fallback does
                // not use conn.
                IListItem item = GetItemByKey(key);
                item.IsActive = false;
                UpDateItem(item);
            }
			conn.Close();

			base.ReLoad();
		}

		/// <summary>
		/// Writes Value and IsActive to the row with the item's key, reloads the cache and returns
		/// a new copy read from it.
		/// </summary>
		public IListItem UpDateItem(IListItem updatedItem)
		{
			SqlConnection conn;
			SqlCommand sqlCom;

			string sqlQuery = string.Format(SQLUpDateQuery, tableName);
			DataLayerService.GetConnectionAndCommandForSQLCommand(sqlQuery, out conn, out sqlCom);

			SqlParameter paramKey = new SqlParameter("@Key", SqlDbType.Int);
			paramKey.Value = updatedItem.Key; 
			sqlCom.Parameters.Add(paramKey);

			SqlParameter paramValue = new SqlParameter("@Value", SqlDbType.NVarChar, 512);
			paramValue.Value = updatedItem.Value; 
			sqlCom.Parameters.Add(paramValue);

			SqlParameter paramIsActive = new SqlParameter("@IsActive", SqlDbType.Bit);
			paramIsActive.Value = updatedItem.IsActive; 
			sqlCom.Parameters.Add(paramIsActive);

			conn.Open();
			int result = sqlCom.ExecuteNonQuery();
			conn.Close();

			base.ReLoad();

			return GetItemByKey(updatedItem.Key);
		}

		#endregion

		#region Protected Overwriten Methods/Interface ( ItemsCache)
		
		/// <summary>
		/// Each row becomes a ListItem keyed by id_Item. Hashtable.Add throws ArgumentException if
		/// a key repeats.
		/// </summary>
		public override Hashtable LoadItems()
		{
			SqlConnection conn;
			SqlDataAdapter adapter;

			string sqlQuery = string.Format(SQLLoadQuery, tableName);
			DataLayerService.GetConnectionAndAdapterForSQLCommand(sqlQuery, out conn, out adapter);

			DataSet ds = new DataSet();
			adapter.Fill(ds);
			conn.Close();

			DataTable dt = ds.Tables[0];
			Hashtable ht = new Hashtable(dt.Rows.Count);
			IListItem item;
			foreach(DataRow row in dt.Rows)
			{
				item = new ListItem(row);
				ht.Add(item.Key, item); 
			}
			return ht;
		}

        /// <summary>
        /// Unlike LoadItems, this reads tableNameUF and returns the raw table without touching the
        /// cache.
        /// </summary>
        public DataTable LoadItemsDataTable()
        {
            SqlConnection conn;
            SqlDataAdapter adapter;

            string sqlQuery = string.Format(SQLLoadQuery, tableNameUF);
            DataLayerService.GetConnectionAndAdapterForSQLCommand(sqlQuery, out conn, out adapter);

            DataSet ds = new DataSet();
            adapter.Fill(ds);
            conn.Close();

            return ds.Tables[0];
        }

		/// <summary>
		/// The keys are lower-cased values. Two items whose values differ only in case make
		/// SortedList.Add throw ArgumentException, and an item with a null Value throws
		/// NullReferenceException.
		/// </summary>
		public override SortedList SortItems(Hashtable dataToSort)
		{
			SortedList sl = new SortedList(dataToSort.Count);
			foreach( IListItem item in dataToSort.Values)
				sl.Add(item.Value.ToLower(), item);
			return sl;
		}

		#endregion

		#region Temp Public Interface
		/// <summary>
		/// This explicit interface implementation can only be reached through an IGeneralSimpleList
		/// reference, and it forwards to the base ReLoad.
		/// </summary>
		void IGeneralSimpleList.ReLoad()
		{
			base.ReLoad();
		}
		#endregion
	}
}
