/*
 * Holds one stored dynamic field value of an entity and cannot change after construction. It is
 * built either from explicit values or from a database row, where the row's id_ValueType is turned
 * into a list item through the supplied value type list.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Ixleria.Core.Customization.Lists;

using Ixleria.Invoicing.DataLayer;
using Ixleria.Invoicing.ServiceInterface;


namespace Ixleria.Core.Customization.DynamicFields
{
	public class DynamicField: IDynamicField
	{
		private int entityId;
		private string _value;
		private IListItem valueType;
		private int order;


		public DynamicField(int _entityId, string __value, IListItem _valueType, int _order)
		{
			entityId = _entityId;
			_value = __value;
			valueType = _valueType;
			order = _order;
		}

		public DynamicField(DataRow data, IGeneralSimpleList valueTypesList)
		{
			entityId = (int)data["id_Entity"];
			// A database NULL in FieldValue becomes a null Value, so the string cast never sees
			// DBNull.
			if (data.IsNull("FieldValue"))
				_value = null;
			else
				_value = (string)data["FieldValue"];
			valueType = valueTypesList.GetItemByKey((int)data["id_ValueType"]);
			order = (int)data["FieldOrder"];
		}

		public int EntityId
		{
			get
			{
				return entityId;
			}
		}

		public string Value
		{
			get
			{
				return _value;
			}
		}

		public IListItem ValueType
		{
			get
			{
				return valueType;
			}
		}

		public int Order
		{
			get
			{
				return order;
			}
		}
	}
}
