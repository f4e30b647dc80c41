/*
 * A mutable value object for one list entry: a key, a text value, an active flag and a read-only
 * flag. It can be built from explicit values, by copying another item, or from a database row.
 */
using System;
using System.Data;

namespace Ixleria.Core.Customization.Lists
{
	public class ListItem: IListItem
	{
		private int key;
		private string _value;
		private bool isActive;
        private bool isReadOnly;




		/// <summary>
		/// With this constructor the read-only flag stays false.
		/// </summary>
		public ListItem(int _key, string __value,bool _isActive)
		{
			this.key = _key;
			this._value = __value;
			this.isActive = _isActive;
		}

		public ListItem(IListItem item)
		{
            this.key = item.Key;
            this._value = item.Value;
			this.isActive= item.IsActive;
            this.isReadOnly = item.IsReadOnly;
		}

		/// <summary>
		/// The key stays 0 here. GeneralSimpleList.CreateItem reads only Value and IsActive, so
		/// such an item is enough to create a row.
		/// </summary>
		public ListItem(string __value ,bool _isActive)
		{
			this._value = __value;
			this.isActive= _isActive;
		}

		public ListItem(DataRow data)
		{
			key=(int) data["id_Item"];
			_value =Ixleria.Torlafen.Activities.Shared.DbToBusinessTypesConverter.GetNullableString(data, "Value");
			isActive=(bool) data["IsActive"];
			// Rows from tables without an IsReadOnly column leave the flag false.
			if(data.Table.Columns.Contains("IsReadOnly"))
				isReadOnly = (bool) data["IsReadOnly"];
		}
		
		public int Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public bool IsActive
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive = value;
			}
		}
    
        public bool IsReadOnly
		{
			get
			{
				return isReadOnly ;
			}
			set
			{
				isReadOnly= value;
			}
		}
    }
}
