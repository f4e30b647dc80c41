using System;

namespace ASPNetPortal.UserControls
{
	/// <summary>
	/// Arguments of the ItemsSwapping event: the two selected items in the order they are listed.
	/// </summary>
	public class SuperListingControlItemsSwapEventArgs : EventArgs
	{
		private readonly object[] _PrimaryKeyValues = null;
		private readonly object[] _DataSourceObjectItems = null;

		public SuperListingControlItemsSwapEventArgs(object[] primaryKeyValues, object[] dataSourceObjectItems)
		{
			_PrimaryKeyValues = primaryKeyValues;
			_DataSourceObjectItems = dataSourceObjectItems;
		}

		public object[] PrimaryKeyValues
		{
			get { return _PrimaryKeyValues; }
		}

		public object[] DataSourceObjectItems
		{
			get { return _DataSourceObjectItems; }
		}
	}
}
