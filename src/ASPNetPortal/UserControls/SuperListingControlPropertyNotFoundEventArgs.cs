using System;

namespace ASPNetPortal.UserControls
{
	/// <summary>
	/// Arguments of the PropertyNotFound event: a column of the listing names a field that the data
	/// source item lacks; the handler returns its value for that item.
	/// </summary>
	public class SuperListingControlPropertyNotFoundEventArgs : EventArgs
	{
		private readonly string _PropertyName = null;
		private readonly object _DataSourceObjectItem = null;

		public SuperListingControlPropertyNotFoundEventArgs(string propertyName, object dataSourceObjectItem)
		{
			_PropertyName = propertyName;
			_DataSourceObjectItem = dataSourceObjectItem;
		}

		public string PropertyName
		{
			get { return _PropertyName; }
		}

		public object DataSourceObjectItem
		{
			get { return _DataSourceObjectItem; }
		}
	}
}
