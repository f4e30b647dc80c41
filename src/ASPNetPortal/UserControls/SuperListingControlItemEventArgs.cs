using System;
using System.Data;

namespace ASPNetPortal.UserControls
{
	/// <summary>
	/// Arguments of the events about one listing item: its key, its row in the listing's table and
	/// the item of the data source it was built from (a DataRow or an entity object).
	/// </summary>
	public class SuperListingControlItemEventArgs : EventArgs
	{
		private readonly object _PrimaryKeyValue = null;
		private readonly DataRow _SelectedDataRow = null;
		private readonly object _DataSourceObjectItem = null;

		public SuperListingControlItemEventArgs(object primaryKeyValue, DataRow selectedDataRow, object dataSourceObjectItem)
		{
			_PrimaryKeyValue = primaryKeyValue;
			_SelectedDataRow = selectedDataRow;
			_DataSourceObjectItem = dataSourceObjectItem;
		}

		public object PrimaryKeyValue
		{
			get { return _PrimaryKeyValue; }
		}

		public DataRow SelectedDataRow
		{
			get { return _SelectedDataRow; }
		}

		public object DataSourceObjectItem
		{
			get { return _DataSourceObjectItem; }
		}
	}
}
