namespace Ixleria.Core.Customization.Lists
{
	/// <summary>
	/// Interface which must implement all simple lists.
	/// It allows handle all list in similar manner..
	/// </summary>
	public interface IGeneralSimpleList
	{
		/// <summary>
		/// Name of the column that marks items as read-only, matching IListItem.IsReadOnly.
		/// </summary>
		string ReadOnlyFlagColumn
		{
			get;
			set;
		}
		void ReLoad();
		IListItem[] ListItems();
		/// <summary>
		/// The subset of ListItems whose IsActive is set.
		/// </summary>
		IListItem[] ListActiveItems();
		System.Data.DataTable LoadItemsDataTable();
		IListItem GetItemByKey(int key);
		IListItem GetItemByValue(string _value);
		bool IsItemExisting( string _value);
		IListItem CreateItem(IListItem createdItem);
		void DeleteItem(int key);
		IListItem UpDateItem(IListItem updatedItem);
	}
}
