namespace Dorledex.Components.UserControls.SLC
{
	using System.Data;
	using System.Web.UI.WebControls;

	// The event arguments of SLCNewVersion: the same arguments as the listing base raises
	// (ASPNetPortal.UserControls), under the names its handlers use.

	public class SuperListingControlItemEventArgs : ASPNetPortal.UserControls.SuperListingControlItemEventArgs
	{
		/// <summary>
		/// Each class here adds nothing. Arguments pass unchanged to the base, and every instance
		/// is also a base-type instance, so handlers typed for the base accept it.
		/// </summary>
		public SuperListingControlItemEventArgs(object primaryKeyValue, DataRow selectedDataRow, object dataSourceObjectItem)
			: base(primaryKeyValue, selectedDataRow, dataSourceObjectItem) {}
	}

	public class SuperListingControlItemSelectionEventArgs : ASPNetPortal.UserControls.SuperListingControlItemSelectionEventArgs
	{
		/// <summary>
		/// isItemDeselected is passed through as given, to tell deselection from selection.
		/// </summary>
		public SuperListingControlItemSelectionEventArgs(object primaryKeyValue, DataRow selectedDataRow, object dataSourceObjectItem, bool isItemDeselected)
			: base(primaryKeyValue, selectedDataRow, dataSourceObjectItem, isItemDeselected) {}
	}

	public class SuperListingControlAdditionalItemInfoEventArgs : ASPNetPortal.UserControls.SuperListingControlAdditionalItemInfoEventArgs
	{
		public SuperListingControlAdditionalItemInfoEventArgs(object primaryKeyValue, DataRow selectedDataRow, object dataSourceObjectItem, TableCell additionalItemInfoTableCell)
			: base(primaryKeyValue, selectedDataRow, dataSourceObjectItem, additionalItemInfoTableCell) {}
	}

	public class SuperListingControlItemsDeleteEventArgs : ASPNetPortal.UserControls.SuperListingControlItemsDeleteEventArgs
	{
		/// <summary>
		/// Both arrays are handed to the base as given, without copying or checking.
		/// </summary>
		public SuperListingControlItemsDeleteEventArgs(object[] primaryKeyValues, object[] dataSourceObjectItems)
			: base(primaryKeyValues, dataSourceObjectItems) {}
	}

	public class SuperListingControlItemsSwapEventArgs : ASPNetPortal.UserControls.SuperListingControlItemsSwapEventArgs
	{
		/// <summary>
		/// Both arrays are handed to the base as given, without copying or checking.
		/// </summary>
		public SuperListingControlItemsSwapEventArgs(object[] primaryKeyValues, object[] dataSourceObjectItems)
			: base(primaryKeyValues, dataSourceObjectItems) {}
	}

	public class SuperListingControlPropertyNotFoundEventArgs : ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs
	{
		/// <summary>
		/// The property name is passed through unchanged, along with the item it was looked up on.
		/// </summary>
		public SuperListingControlPropertyNotFoundEventArgs(string propertyName, object dataSourceObjectItem)
			: base(propertyName, dataSourceObjectItem) {}
	}
}
