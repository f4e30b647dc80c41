/*
 * Shows a searchable, sortable, paged grid over any data source and tracks which rows the user has
 * selected. DataBind copies the source into a private DataTable that has one column per field, a
 * key column and an index column pointing back at the original item. ApplyViewSettings then sets
 * the sort and row filter of that table's DefaultView from view state, and BindGrid binds the grid
 * to the view at the stored page. The selection lives in view state as a string array of keys;
 * Render writes it into a hidden field and LoadPostData reads it back, which leads to ItemSelected
 * events. Button handlers only change view state and the view, and OnPreRender binds the grid once
 * all of them have run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNetPortal.Components.WebControls;
using Talteria.CRM.Core.Localization;

namespace ASPNetPortal.UserControls
{
	/// <summary>
	/// Listing grid: the data source (a DataTable, DataView or a list of objects) is copied into a
	/// DataTable (fields the items lack are asked for through PropertyNotFound), which is searched,
	/// sorted and paged; the selection is kept in view state and posted by the client script in a
	/// hidden field. The chrome (search, built-in functions, paging) is declared in the .ascx; the
	/// grid is the inner DataGrid of the markup (InnerDataGridForSuperListing).
	/// </summary>
	public abstract class SuperListingControl : System.Web.UI.UserControl, IPostBackEventHandler, IPostBackDataHandler
	{
		#region Child controls (declared in the .ascx)
		/// <summary>
		/// Declared in the .ascx; OnInit reassigns DataGridForSuperListing to the inner grid and
		/// places that grid into PlaceHolderDataGrid.
		/// </summary>
		protected PlaceHolder PlaceHolderDataGrid;
		protected DataGrid DataGridForSuperListing;
		protected Table TableForOtherInfos;
		protected Table TableForSearching;
		protected Table TableSpecialFunctions;
		protected Table TableForPaging;
		protected TableCell TableCellBuiltInFunctions;
		protected TableCell TableCellOtherFunctions;
		protected System.Web.UI.WebControls.Panel PanelSearchingOtherFunctions;
		protected Label LabelRecordsNotFoundMessage;
		protected Label LabelSortAscendingMessage;
		protected Label LabelSortDescendingMessage;
		protected Label LabelSearchCriteriumText;
		protected Label LabelNumberOfFoundRecords;
		protected Label LabelNumberOfRecords;
		protected LabelExtended LabelExtendedNumberOfSelectedItems;
		protected TextBox TextBoxSearchCriterias;
		protected System.Web.UI.WebControls.DropDownList DropDownListGoToPageNumber;
		protected System.Web.UI.WebControls.ImageButton ImageButtonMoveToFirstPage;
		protected System.Web.UI.WebControls.ImageButton ImageButtonMoveToPreviousPage;
		protected System.Web.UI.WebControls.ImageButton ImageButtonMoveToNextPage;
		protected System.Web.UI.WebControls.ImageButton ImageButtonMoveToLastPage;
		protected ImageButtonExtended ImageButtonExtendedSearch;
		protected ImageButtonExtended ImageButtonExtendedShowAllEntries;
		protected ImageButtonExtended ImageButtonExtendedSelectAllItems;
		protected ImageButtonExtended ImageButtonExtendedUnSelectAllItems;
		protected ImageButtonExtended ImageButtonExtendedSwapItems;
		protected ImageButtonExtended ImageButtonExtendedDeleteSelectedItems;
		protected ImageButtonExtended ExportToCSVImageButtonExtended;
		protected ImageButtonExtended ImageButtonExtendedPrint;
		#endregion

		#region Events
		/// <summary>
		/// A PropertyNotFound handler's return value goes into the cell of a field the item lacks.
		/// </summary>
		public event SuperListingControlPropertyNotFoundEventHandler PropertyNotFound;
		public event SuperListingControlItemSelectionEventHandler ItemSelected;
		public event SuperListingControlItemEventHandler ItemDoubleClicked;
		public event SuperListingControlItemsDeleteEventHandler ItemsDeleting;
		public event SuperListingControlItemsSwapEventHandler ItemsSwapping;
		/// <summary>
		/// A CustomSearch handler returns the whole RowFilter expression for the searched text,
		/// replacing the built-in word search.
		/// </summary>
		public event SuperListingControlCustomSearchEventHandler CustomSearch;
		public event SuperListingControlAdditionalItemInfoEventHandler AdditionalItemInfo;
		/// <summary>
		/// Re-raised from the grid after the listing has set up the row itself.
		/// </summary>
		public event DataGridItemEventHandler ItemDataBound;
		#endregion

		/// <summary>The copy of the data source that is listed; one row per item.</summary>
		protected DataTable _DataSourceDataTable = null;
		/// <summary>The items of the data source, by the index held in the ItemIndexColumn.</summary>
		protected ArrayList _DataSourceItems = new ArrayList();
		/// <summary>Set by the export button; the export runs when the grid is prepared.</summary>
		protected bool ExportData = false;
		/// <summary>
		/// DataBind recognizes a DataSet (its first table only), a DataTable, a DataView and any
		/// other IEnumerable.
		/// </summary>
		private object _DataSource = null;
		/// <summary>
		/// Created on first read of InnerDataGridForSuperListing, so the markup columns and OnInit
		/// share one instance.
		/// </summary>
		private DataGrid _InnerDataGrid = null;
		/// <summary>
		/// Built lazily over this control's ViewState; the wrapper keeps no copy of the keys.
		/// </summary>
		private SelectedRecords _SelectedRecordsMemo = null;
		/// <summary>
		/// Name of the int column DataBind appends to the listing table; each row's value is the
		/// position of its item in _DataSourceItems.
		/// </summary>
		private const string ItemIndexColumn = "__SLCItemIndex";

		#region Data
		public object DataSource
		{
			get { return _DataSource; }
			set { _DataSource = value; }
		}

		/// <summary>The grid of the markup (its columns and styles); listed inside this control.</summary>
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		public DataGrid InnerDataGridForSuperListing
		{
			get
			{
				if (_InnerDataGrid == null)
					_InnerDataGrid = new DataGrid();
				return _InnerDataGrid;
			}
		}

		public DataGridColumnCollection Columns
		{
			get { return InnerDataGridForSuperListing.Columns; }
		}

		public DataGridItemCollection Items
		{
			get { return InnerDataGridForSuperListing.Items; }
		}

		public string DataKeyField
		{
			// The column named here supplies the key texts used by FindRow, the selection and the
			// hidden field.
			get { return ViewState["DataKeyField"] == null ? ItemIndexColumn : (string)ViewState["DataKeyField"]; }
			set { ViewState["DataKeyField"] = value; }
		}

		public int NumberOfItems
		{
			// Counts every copied row, not only the rows the search filter leaves.
			get { return _DataSourceDataTable == null ? 0 : _DataSourceDataTable.Rows.Count; }
		}

		public int PageSize
		{
			// GetNumberOfPages reads the page size through DataGridForSuperListing, which after
			// OnInit is this same grid object.
			get { return InnerDataGridForSuperListing.PageSize; }
			set { InnerDataGridForSuperListing.PageSize = value; }
		}

		public bool AllowPaging
		{
			// An unset value reads as true; BindGrid copies it onto the grid on every bind.
			get { return ViewState["AllowPaging"] == null ? true : (bool)ViewState["AllowPaging"]; }
			set { ViewState["AllowPaging"] = value; }
		}

		public string DefaultSortedField
		{
			// Used by ApplyViewSettings only while no sort has been chosen by clicking a header.
			get { return ViewState["DefaultSortedField"] == null ? string.Empty : (string)ViewState["DefaultSortedField"]; }
			set { ViewState["DefaultSortedField"] = value; }
		}

		/// <summary>Keeps the sort and the search of the listing in the session for the next visit of the page.</summary>
		public bool SaveCurrentSettings
		{
			// OnLoad restores the saved settings from Session only on a first, non-postback
			// request.
			get { return ViewState["SaveCurrentSettings"] == null ? true : (bool)ViewState["SaveCurrentSettings"]; }
			set { ViewState["SaveCurrentSettings"] = value; }
		}

		public bool Enabled
		{
			// When false, rows get no mouse-over or double-click scripts and DisableAllControls
			// turns off the chrome at PreRender.
			get { return ViewState["Enabled"] == null ? true : (bool)ViewState["Enabled"]; }
			set { ViewState["Enabled"] = value; }
		}

		public bool IsExportEnabled
		{
			get { return ViewState["IsExportEnabled"] == null ? true : (bool)ViewState["IsExportEnabled"]; }
			set { ViewState["IsExportEnabled"] = value; }
		}

		public bool IsDHTMLItemSelectingEnabled
		{
			get { return ViewState["IsDHTMLItemSelectingEnabled"] == null ? false : (bool)ViewState["IsDHTMLItemSelectingEnabled"]; }
			set { ViewState["IsDHTMLItemSelectingEnabled"] = value; }
		}

		public bool HidePagingControlsOnSinglePage
		{
			// When true, TableForPaging is hidden whenever GetNumberOfPages is 1.
			get { return ViewState["HidePagingControlsOnSinglePage"] == null ? true : (bool)ViewState["HidePagingControlsOnSinglePage"]; }
			set { ViewState["HidePagingControlsOnSinglePage"] = value; }
		}

		public bool HideTopPanelWhenNoControlsAreFound
		{
			get { return ViewState["HideTopPanelWhenNoControlsAreFound"] == null ? true : (bool)ViewState["HideTopPanelWhenNoControlsAreFound"]; }
			set { ViewState["HideTopPanelWhenNoControlsAreFound"] = value; }
		}

		/// <summary>0: no selection, -1: any number, n: at most n selected items.</summary>
		public int MaximumOfSelectedItems
		{
			// An unset value reads as 1.
			get { return ViewState["MaximumOfSelectedItems"] == null ? 1 : (int)ViewState["MaximumOfSelectedItems"]; }
			set { ViewState["MaximumOfSelectedItems"] = value; }
		}

		public bool ShowSearchingCapability
		{
			// Reads and writes the table's own visibility, not a view state entry of this control.
			get { return TableForSearching.Visible; }
			set { TableForSearching.Visible = value; }
		}

		public bool SpecialFunctionsVisible
		{
			get { return TableSpecialFunctions.Visible; }
			set { TableSpecialFunctions.Visible = value; }
		}

		/// <summary>The place for the owner's function buttons: beside the search, which stays shown
		/// for them when the list is empty or fits on one page.</summary>
		public Control OtherFunctions
		{
			get { return PanelSearchingOtherFunctions; }
		}
		#endregion

		#region Messages (resource keys or texts)
		public string RecordsNotFoundMessage
		{
			get { return GetMessage("RecordsNotFoundMessage", "SLC_RecordsNotFoundMessage"); }
			set { ViewState["RecordsNotFoundMessage"] = value; }
		}

		public string NumberOfAllRecordsMessage
		{
			get { return GetMessage("NumberOfAllRecordsMessage", "SLC_NumberOfAllRecordsMessage"); }
			set { ViewState["NumberOfAllRecordsMessage"] = value; }
		}

		public string NumberOfFoundRecordsMessage
		{
			get { return GetMessage("NumberOfFoundRecordsMessage", "SLC_NumberOfFoundRecordsMessage"); }
			set { ViewState["NumberOfFoundRecordsMessage"] = value; }
		}

		public string NumberOfSelectedItemsMessage
		{
			get { return GetMessage("NumberOfSelectedItemsMessage", "SLC_NumberOfSelectedItemsMessage"); }
			set { ViewState["NumberOfSelectedItemsMessage"] = value; }
		}

		public string BeforeDeleteMessage
		{
			get { return GetMessage("BeforeDeleteMessage", "SLC_BeforeDeleteMessage"); }
			set { ViewState["BeforeDeleteMessage"] = value; }
		}

		public string MouseOverItemCssClass
		{
			// Class name handed to the client highlight script; SLCMouseOverItem when unset.
			get { return ViewState["MouseOverItemCssClass"] == null ? "SLCMouseOverItem" : (string)ViewState["MouseOverItemCssClass"]; }
			set { ViewState["MouseOverItemCssClass"] = value; }
		}

		/// <summary>
		/// Each message getter passes either the value set through its setter or the default SLC_
		/// key to Translator.ReturnLocString.
		/// </summary>
		private string GetMessage(string name, string defaultKey)
		{
			return Translator.ReturnLocString(ViewState[name] == null ? defaultKey : (string)ViewState[name]);
		}
		#endregion

		#region Selection
		public SelectedRecords SelectedRecordsMemo
		{
			get
			{
				// SelectedRecords reads and writes ViewState on every call, so caching the wrapper
				// keeps no stale selection.
				if (_SelectedRecordsMemo == null)
					_SelectedRecordsMemo = new SelectedRecords(ViewState);
				return _SelectedRecordsMemo;
			}
		}

		public string[] SelectedIDs
		{
			get { return SelectedRecordsMemo.IDs; }
			set
			{
				// Setting the selection from code raises IsPagingRequied after Clear, since Clear
				// resets it to false.
				SelectedRecordsMemo.Clear();
				SelectedRecordsMemo.Add(value);
				SelectedRecordsMemo.IsPagingRequied = true;
			}
		}

		/// <summary>The (first) selected key, the one row that a list's functions act on; set, the keys
		/// joined by commas.</summary>
		public string SelectedId
		{
			get { return SelectedIDs.Length == 0 ? string.Empty : SelectedIDs[0]; }
			// Example: setting "7,9" stores {"7","9"} and reading then gives "7"; null or an empty
			// string clears the selection.
			set { SelectedIDs = (value == null || value.Length == 0) ? new string[0] : value.Split(','); }
		}

		public object[] SelectedDataSourceObjectItems
		{
			get
			{
				// Maps each selected key to its original source item through the row's index
				// column; keys without a listed row are skipped, so the result can be shorter than
				// SelectedIDs.
				ArrayList items = new ArrayList();
				foreach (string id in SelectedIDs)
				{
					DataRow row = FindRow(id);
					if (row != null)
						items.Add(_DataSourceItems[(int)row[ItemIndexColumn]]);
				}
				return items.ToArray();
			}
		}

		protected string SuperListingClientScriptObjectName
		{
			// Prefix of the client-side names; RegisterScripts defines SLC_<ClientID>_PostBack
			// from it.
			get { return "SLC_" + ClientID; }
		}

		protected string SuperListingControlSelectionHiddenNamePrefix
		{
			// Name and id of the hidden field that Render writes and LoadPostData reads.
			get { return ClientID + "_SelectedIDs"; }
		}

		protected bool hasItemsSwappingEventListeners
		{
			get { return ItemsSwapping != null; }
		}

		protected bool IsItemsDeletingNull
		{
			get { return ItemsDeleting == null; }
		}

		/// <summary>Drops selected keys that are no longer in the data.</summary>
		protected void CheckExistenceOfSelectedItems()
		{
			// Nothing to check before the first DataBind or with an empty selection.
			if (_DataSourceDataTable == null || SelectedRecordsMemo.Count == 0)
				return;
			ArrayList ids = new ArrayList();
			foreach (string id in SelectedIDs)
				if (FindRow(id) != null)
					ids.Add(id);
			// View state is rewritten only when some key vanished, and IsPagingRequied is saved
			// first because Clear resets it. Example: selection {"3","8"} with row 8 gone becomes
			// {"3"}.
			if (ids.Count != SelectedRecordsMemo.Count)
			{
				bool paging = SelectedRecordsMemo.IsPagingRequied;
				SelectedRecordsMemo.Clear();
				SelectedRecordsMemo.Add((string[])ids.ToArray(typeof(string)));
				SelectedRecordsMemo.IsPagingRequied = paging;
			}
		}

		protected DataRow FindRow(string id)
		{
			if (_DataSourceDataTable == null || id == null)
				return null;
			// Rows.Find throws when the table has no primary key (DataBind could not set one) or
			// when the id cannot be converted to the key column's type; either way the row counts
			// as not listed.
			try
			{
				return _DataSourceDataTable.Rows.Find(id);
			}
			catch
			{
				return null;
			}
		}

		private object ItemOf(DataRow row)
		{
			// The index column turns a listing row back into the object or DataRow it was copied
			// from.
			return row == null ? null : _DataSourceItems[(int)row[ItemIndexColumn]];
		}

		/// <summary>A listed row's key as its data give it (a Guid, an int ...), the type the owners'
		/// handlers cast the events' keys to; the posted text when the row is not listed.</summary>
		private object KeyValue(string id)
		{
			DataRow row = FindRow(id);
			DataRow item = ItemOf(row) as DataRow;
			// For DataRow sources the value is read from the source row, so the key keeps its own
			// type rather than the listing table's text.
			if (item != null && item.Table.Columns.Contains(DataKeyField))
				return item[DataKeyField];
			return row == null ? id : row[DataKeyField];
		}

		private object[] KeyValues(string[] ids)
		{
			// Keeps the order of ids, so handlers see the keys in selection order.
			object[] keys = new object[ids.Length];
			for (int i = 0; i < ids.Length; i++)
				keys[i] = KeyValue(ids[i]);
			return keys;
		}
		#endregion

		#region Searching, sorting, paging
		public SearchingCapabilities SearchingCapability
		{
			// A new wrapper on each read, over the text stored by the search button or restored
			// from Session.
			get { return new SearchingCapabilities(ViewState["SearchedString"] as string); }
		}

		protected int IndexOfSelectDataGridColumn
		{
			// OnInit appends a template column and then a bound key column after the markup's
			// columns, so the checkbox column is second to last and the key column last. Example:
			// three markup columns give five columns, select at 3 and key at 4.
			get { return DataGridForSuperListing.Columns.Count - 2; }
		}

		protected int IndexOfPrimaryDataGridColumn
		{
			get { return DataGridForSuperListing.Columns.Count - 1; }
		}

		protected int GetNumberOfPages
		{
			get
			{
				if (!AllowPaging || _DataSourceDataTable == null || _DataSourceDataTable.DefaultView.Count == 0)
					return 1;
				// Ceiling division over the filtered view: 45 rows with a page size of 20 give (45
				// + 19) / 20 = 3 pages. With paging off or no rows there is one page.
				return (_DataSourceDataTable.DefaultView.Count + DataGridForSuperListing.PageSize - 1) / DataGridForSuperListing.PageSize;
			}
		}

		public void GoToFirstPage()
		{
			DoPaging("MoveToFirstPage", 0);
		}

		/// <summary>Moves to a page: MoveToFirstPage, MoveToPreviousPage, MoveToNextPage, MoveToLastPage or MoveToPageIndex (pageIndex).</summary>
		protected void DoPaging(string action, int pageIndex)
		{
			// The page index lives in view state rather than only in the grid, so it survives the
			// grid being bound afresh.
			int index = ViewState["PageIndex"] == null ? 0 : (int)ViewState["PageIndex"];
			switch (action)
			{
				case "MoveToFirstPage": index = 0; break;
				case "MoveToPreviousPage": index--; break;
				case "MoveToNextPage": index++; break;
				case "MoveToLastPage": index = GetNumberOfPages - 1; break;
				default: index = pageIndex; break;
			}
			// Clamped to the pages that exist: on the last of 3 pages, MoveToNextPage gives 3,
			// stored as 2; MoveToPreviousPage on page 0 stays at 0.
			ViewState["PageIndex"] = Math.Max(0, Math.Min(index, GetNumberOfPages - 1));
			// Rebinds only when the grid is already bound; otherwise the BindGrid in OnPreRender
			// picks up the stored index.
			if (_DataSourceDataTable != null && DataGridForSuperListing.Items.Count > 0)
				BindGrid();
		}

		protected void FillPagingDropDown()
		{
			DropDownListGoToPageNumber.Items.Clear();
			// Entries are page numbers counted from 1, so entry index i is page index i, which
			// DropDownListGoToPageNumber_SelectedIndexChanged relies on.
			for (int i = 1; i <= GetNumberOfPages; i++)
				DropDownListGoToPageNumber.Items.Add(i.ToString());
			// Called after BindGrid, which has already clamped CurrentPageIndex.
			if (DataGridForSuperListing.CurrentPageIndex < DropDownListGoToPageNumber.Items.Count)
				DropDownListGoToPageNumber.SelectedIndex = DataGridForSuperListing.CurrentPageIndex;
		}

		private void ApplyViewSettings()
		{
			// Sort and filter go on the DefaultView, so the copied rows stay whole and
			// NumberOfItems keeps counting all of them.
			DataView view = _DataSourceDataTable.DefaultView;
			string sort = ViewState["SortExpression"] as string;
			if (sort == null || sort.Length == 0)
				sort = DefaultSortedField;
			// DataView.Sort throws for a column the table lacks, for example a sort saved from
			// another data source; the listing then falls back to no sort.
			try
			{
				view.Sort = sort;
			}
			catch
			{
				view.Sort = string.Empty;
			}
			string searched = SearchingCapability.OriginalSearchedString;
			// An empty search clears the filter.
			if (searched.Length == 0)
				view.RowFilter = string.Empty;
			else if (CustomSearch != null)
				view.RowFilter = CustomSearch(this, searched);
			else
			{
				// Built-in search: each word must appear in at least one string column. Example:
				// "ab cd" over columns Name and City gives ([Name] LIKE '%ab%' OR [City] LIKE
				// '%ab%') AND ([Name] LIKE '%cd%' OR [City] LIKE '%cd%').
				string filter = string.Empty;
				foreach (string criterium in SearchingCapability.SearchCriterias)
				{
					// Quotes are doubled and [, % and * are wrapped in brackets, so the DataView
					// LIKE syntax treats them as literal characters.
					string like = criterium.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
					string any = string.Empty;
					foreach (DataColumn column in _DataSourceDataTable.Columns)
						if (column.DataType == typeof(string))
							any += (any.Length > 0 ? " OR " : string.Empty) + "[" + column.ColumnName + "] LIKE '%" + like + "%'";
					// A word adds no clause when there are no string columns; with no clauses the
					// filter stays empty and every row shows.
					if (any.Length > 0)
						filter += (filter.Length > 0 ? " AND " : string.Empty) + "(" + any + ")";
				}
				view.RowFilter = filter;
			}
		}
		#endregion

		#region Binding
		/// <summary>Copies the data source into the listing's table.</summary>
		public override void DataBind()
		{
			// Raises the DataBinding event first, then rebuilds the table and the item list from
			// scratch.
			OnDataBinding(EventArgs.Empty);
			DataTable table = new DataTable();
			_DataSourceItems = new ArrayList();
			IEnumerable items = _DataSource as IEnumerable;
			if (_DataSource is DataSet)
				items = ((DataSet)_DataSource).Tables[0].Rows;
			else if (_DataSource is DataTable)
				items = ((DataTable)_DataSource).Rows;
			else if (_DataSource is DataView)
				items = ((DataView)_DataSource).Table.Rows;
			// A DataView contributes only its visible rows, in its own order, not every row of the
			// underlying table.
			if (_DataSource is DataView)
			{
				items = new ArrayList();
				foreach (DataRowView rowView in (DataView)_DataSource)
					((ArrayList)items).Add(rowView.Row);
			}

			PropertyDescriptorCollection properties = null;
			if (items != null)
				foreach (object item in items)
				{
					// Columns come from the first item only; later items with other fields go
					// through the value lookup below and PropertyNotFound.
					if (_DataSourceItems.Count == 0)
					{
						if (item is DataRow)
						{
							// For DataRow sources the key column is typed as string, so keys
							// compare as the same text the selection and the hidden field hold.
							foreach (DataColumn column in ((DataRow)item).Table.Columns)
								table.Columns.Add(column.ColumnName, column.ColumnName == DataKeyField ? typeof(string) : column.DataType);
						}
						else
						{
							// For other objects each property becomes a column typed by
							// ColumnType.
							properties = TypeDescriptor.GetProperties(item);
							foreach (PropertyDescriptor property in properties)
								if (!table.Columns.Contains(property.Name))
									table.Columns.Add(property.Name, ColumnType(property.PropertyType, property.Name));
						}
					}
					_DataSourceItems.Add(item);
				}
			// Fields named by the grid's columns but missing from the source are added as object
			// columns, which PropertyNotFound can fill.
			foreach (string field in GetGridFields())
				if (!table.Columns.Contains(field))
					table.Columns.Add(field, typeof(object));
			if (!table.Columns.Contains(DataKeyField))
				table.Columns.Add(DataKeyField, typeof(string));
			// Each row records its item's position here, which ItemOf and
			// SelectedDataSourceObjectItems use.
			table.Columns.Add(ItemIndexColumn, typeof(int));

			for (int i = 0; i < _DataSourceItems.Count; i++)
			{
				object item = _DataSourceItems[i];
				DataRow row = table.NewRow();
				foreach (DataColumn column in table.Columns)
				{
					object value = null;
					bool found = true;
					// Values are looked up in this order: the index column, a field of the source
					// DataRow, a property of the object, and only then PropertyNotFound.
					if (column.ColumnName == ItemIndexColumn)
						value = i;
					else if (item is DataRow && ((DataRow)item).Table.Columns.Contains(column.ColumnName))
						value = ((DataRow)item)[column.ColumnName];
					else if (!(item is DataRow) && properties != null && TypeDescriptor.GetProperties(item).Find(column.ColumnName, false) != null)
						value = TypeDescriptor.GetProperties(item).Find(column.ColumnName, false).GetValue(item);
					else
						found = false;
					// PropertyNotFound is asked only for fields the item lacks; without a handler
					// those cells stay DBNull.
					if (!found && PropertyNotFound != null)
						value = PropertyNotFound(this, new SuperListingControlPropertyNotFoundEventArgs(column.ColumnName, item));
					// A non-string value bound for a string column is converted with ToString, for
					// example the int 5 becomes "5".
					if (value != null && value != DBNull.Value && column.DataType == typeof(string) && !(value is string))
						value = value.ToString();
					// A value still not of the column's type becomes DBNull rather than failing
					// the row, for example the text "abc" for an int column.
					if (value != null && value != DBNull.Value && !column.DataType.IsInstanceOfType(value))
						value = null;
					row[column] = value == null ? DBNull.Value : value;
				}
				table.Rows.Add(row);
			}
			try
			{
				// Setting the key fails on repeated or DBNull keys; the table is then left without
				// a key and FindRow returns null for every id.
				table.PrimaryKey = new DataColumn[] { table.Columns[DataKeyField] };
			}
			catch (Exception)
			{
				// keys that repeat: the listing has no key lookup
			}
			_DataSourceDataTable = table;
			// The stored sort and search are applied at once, so the view is ready before
			// PreRender.
			ApplyViewSettings();
		}

		private static Type ColumnType(Type type, string name)
		{
			// Only these simple types keep their own column type; any other type, such as an enum,
			// is stored as object, and only string columns take part in the built-in search.
			if (type == typeof(string) || type == typeof(int) || type == typeof(long) || type == typeof(decimal)
				|| type == typeof(double) || type == typeof(DateTime) || type == typeof(bool) || type == typeof(Guid))
				return type;
			return typeof(object);
		}

		/// <summary>The fields that the grid's columns name.</summary>
		private ArrayList GetGridFields()
		{
			ArrayList fields = new ArrayList();
			// Reflection finds the field-naming properties of any column kind; names containing a
			// space, such as the sort expression "Name DESC", are skipped.
			foreach (DataGridColumn column in InnerDataGridForSuperListing.Columns)
				foreach (string name in new string[] { "DataField", "DataTextField", "DataNavigateUrlField", "SortExpression" })
				{
					System.Reflection.PropertyInfo property = column.GetType().GetProperty(name);
					string field = property == null ? null : property.GetValue(column, null) as string;
					if (field != null && field.Length > 0 && field.IndexOf(' ') < 0 && !fields.Contains(field))
						fields.Add(field);
				}
			return fields;
		}

		protected void BindGrid()
		{
			DataGridForSuperListing.AllowPaging = AllowPaging;
			int index = ViewState["PageIndex"] == null ? 0 : (int)ViewState["PageIndex"];
			// Clamped again because the search may have reduced the number of pages since the
			// index was stored. Example: page index 4 with 2 pages left shows page index 1.
			DataGridForSuperListing.CurrentPageIndex = Math.Max(0, Math.Min(index, GetNumberOfPages - 1));
			DataGridForSuperListing.DataSource = _DataSourceDataTable.DefaultView;
			DataGridForSuperListing.DataBind();
			// The message shows only when the filtered view is empty.
			LabelRecordsNotFoundMessage.Visible = _DataSourceDataTable.DefaultView.Count == 0;
			LabelRecordsNotFoundMessage.Text = RecordsNotFoundMessage;
		}

		private void DataGridForSuperListing_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// The grid's own pager is hidden; paging goes through the control's buttons and
			// drop-down.
			if (e.Item.ItemType == ListItemType.Pager)
				e.Item.Visible = false;
			else if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.SelectedItem)
			{
				// A row's own id, the same when the grid is bound again in PreRender, so that the
				// controls of a row's template post back to themselves.
				e.Item.ID = "i" + e.Item.ItemIndex;
				// Every data row gets a checkbox in the select column, which ItemDataBound reads
				// back as Controls[0] of that cell.
				e.Item.Cells[IndexOfSelectDataGridColumn].Controls.Add(new System.Web.UI.WebControls.CheckBox());
			}
		}

		private void DataGridForSuperListing_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DataRowView rowView = e.Item.DataItem as DataRowView;
			if (rowView != null)
			{
				// The key text goes into the hidden key column, where
				// DataGridForSuperListing_PreRender reads it back to style the selected rows.
				string id = Convert.ToString(rowView[DataKeyField]);
				e.Item.Cells[IndexOfPrimaryDataGridColumn].Text = id;
				((System.Web.UI.WebControls.CheckBox)e.Item.Cells[IndexOfSelectDataGridColumn].Controls[0]).Checked = SelectedRecordsMemo.Contains(id);
				// A bound field whose value is a Control, for example one returned by
				// PropertyNotFound, is added into its cell as a live control.
				for (int i = 0; i < DataGridForSuperListing.Columns.Count && i < e.Item.Cells.Count; i++)
				{
					System.Web.UI.WebControls.BoundColumn column = DataGridForSuperListing.Columns[i] as System.Web.UI.WebControls.BoundColumn;
					if (column != null && column.DataField.Length > 0 && rowView.Row.Table.Columns.Contains(column.DataField) && rowView[column.DataField] is Control)
						e.Item.Cells[i].Controls.Add((Control)rowView[column.DataField]);
				}
				if (Enabled)
				{
					e.Item.Attributes["onmouseover"] = HighlightRowInSuperListingControl();
					e.Item.Attributes["onmouseout"] = "UnHighlightRowInSuperListingControl(this);";
					// The double click posts back "dbl:" plus the key, which RaisePostBackEvent
					// handles; wired only while ItemDoubleClicked has handlers.
					if (ItemDoubleClicked != null)
						e.Item.Attributes["ondblclick"] = Page.GetPostBackClientEvent(this, "dbl:" + id);
				}
			}
			if (ItemDataBound != null)
				ItemDataBound(this, e);
		}

		private void DataGridForSuperListing_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			string sort = ViewState["SortExpression"] as string;
			// A second click on the same header flips to descending: "Name" becomes "Name DESC",
			// and a further click compares unequal to "Name DESC" and returns to "Name".
			ViewState["SortExpression"] = sort == e.SortExpression ? e.SortExpression + " DESC" : e.SortExpression;
			SaveSettings();
			if (_DataSourceDataTable != null)
				ApplyViewSettings();
		}
		#endregion

		#region Page events
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Makes the page call LoadPostData on every postback, because the hidden field's name
			// is not this control's UniqueID.
			Page.RegisterRequiresPostBack(this);
			// The grid declared in the .ascx is replaced by the one holding the owner's markup
			// columns.
			DataGridForSuperListing = InnerDataGridForSuperListing;
			DataGridForSuperListing.ID = "DataGridForSuperListing";
			// the columns are the owner's markup: their relative links lead from the owner's folder
			DataGridForSuperListing.TemplateControl = Parent.TemplateControl;
			DataGridForSuperListing.AutoGenerateColumns = false;
			// These two columns are appended after the markup's ones and both stay hidden;
			// IndexOfSelectDataGridColumn and IndexOfPrimaryDataGridColumn depend on this order.
			DataGridForSuperListing.Columns.Add(new TemplateColumn());
			System.Web.UI.WebControls.BoundColumn keyColumn = new System.Web.UI.WebControls.BoundColumn();
			DataGridForSuperListing.Columns.Add(keyColumn);
			DataGridForSuperListing.Columns[IndexOfSelectDataGridColumn].Visible = false;
			keyColumn.Visible = false;
			PlaceHolderDataGrid.Controls.Add(DataGridForSuperListing);

			DataGridForSuperListing.ItemCreated += new DataGridItemEventHandler(DataGridForSuperListing_ItemCreated);
			DataGridForSuperListing.ItemDataBound += new DataGridItemEventHandler(DataGridForSuperListing_ItemDataBound);
			DataGridForSuperListing.SortCommand += new DataGridSortCommandEventHandler(DataGridForSuperListing_SortCommand);
			DataGridForSuperListing.PreRender += new EventHandler(DataGridForSuperListing_PreRender);
			ImageButtonExtendedSearch.Click += new ImageClickEventHandler(ImageButtonExtendedSearch_Click);
			ImageButtonExtendedShowAllEntries.Click += new ImageClickEventHandler(ImageButtonExtendedShowAllEntries_Click);
			ImageButtonExtendedSelectAllItems.Click += new ImageClickEventHandler(ImageButtonExtendedSelectAllItems_Click);
			ImageButtonExtendedSwapItems.Click += new ImageClickEventHandler(ImageButtonExtendedSwapItems_Click);
			ImageButtonExtendedDeleteSelectedItems.Click += new ImageClickEventHandler(ImageButtonExtendedDeleteSelectedItems_Click);
			ExportToCSVImageButtonExtended.Click += new ImageClickEventHandler(ExportToCSVImageButtonExtended_Click);
			ImageButtonExtendedPrint.Click += new ImageClickEventHandler(ImageButtonExtendedPrint_Click);
			ImageButtonMoveToFirstPage.Command += new CommandEventHandler(Paging_Command);
			ImageButtonMoveToPreviousPage.Command += new CommandEventHandler(Paging_Command);
			ImageButtonMoveToNextPage.Command += new CommandEventHandler(Paging_Command);
			ImageButtonMoveToLastPage.Command += new CommandEventHandler(Paging_Command);
			DropDownListGoToPageNumber.SelectedIndexChanged += new EventHandler(DropDownListGoToPageNumber_SelectedIndexChanged);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Settings are restored only on the first request of a page visit; after that, view
			// state already holds them.
			if (!IsPostBack && SaveCurrentSettings && Session != null && Session[SettingsKey] is string[])
			{
				string[] settings = (string[])Session[SettingsKey];
				ViewState["SortExpression"] = settings[0];
				ViewState["SearchedString"] = settings[1];
				// At Load the table usually does not exist yet; then the DataBind in OnPreRender
				// applies the restored settings.
				if (_DataSourceDataTable != null)
					ApplyViewSettings();
			}
			// runs after the handlers of the grid's PreRender that are wired at Init
			DataGridForSuperListing.PreRender += new EventHandler(RegisterScripts);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Binds here only if the owner has not called DataBind, so setting DataSource before
			// PreRender is enough.
			if (_DataSourceDataTable == null)
				DataBind();
			// ASP.NET raises PreRender on a parent before its children, so the grid's PreRender
			// handlers run after this bind and see the bound rows.
			BindGrid();
			FillPagingDropDown();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// The hidden field precedes the listing's markup and carries the selected keys joined
			// by commas, encoded for the attribute.
			writer.Write("<input type=\"hidden\" name=\"" + SuperListingControlSelectionHiddenNamePrefix + "\" id=\""
				+ SuperListingControlSelectionHiddenNamePrefix + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(string.Join(",", SelectedIDs)) + "\" />");
			base.Render(writer);
		}

		private void RegisterScripts(object sender, EventArgs e)
		{
			RegisterJSScript();
			// The selection postback function is defined only when ItemSelected has handlers.
			if (ItemSelected != null)
				Page.RegisterStartupScript("SLCPostBack_" + ClientID, "<script type=\"text/javascript\">\n"
					+ SuperListingClientScriptObjectName + "_PostBack = function() { " + Page.GetPostBackEventReference(this, "sel") + "; };\n</script>\n");
		}

		/// <summary>Double click on a row ("dbl:key"), selection posted back by the client script ("sel").</summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			// "dbl:" is four characters long, so Substring(4) leaves the key. Other arguments such
			// as "sel" do nothing here; their selection change is raised through the post data
			// methods.
			if (eventArgument != null && eventArgument.StartsWith("dbl:") && ItemDoubleClicked != null)
			{
				string id = eventArgument.Substring(4);
				ItemDoubleClicked(this, new SuperListingControlItemEventArgs(KeyValue(id), FindRow(id), ItemOf(FindRow(id))));
			}
		}

		/// <summary>Takes the selection made in the browser (the hidden field the client script keeps).</summary>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			string posted = postCollection[SuperListingControlSelectionHiddenNamePrefix];
			// With no posted field the selection stays as it was and no change is reported.
			if (posted == null)
				return false;
			// The old selection is kept so that RaisePostDataChangedEvent can compare against it.
			_SelectedBeforePostBack = SelectedIDs;
			SelectedRecordsMemo.Clear();
			SelectedRecordsMemo.Add(posted.Length == 0 ? new string[0] : posted.Split(','));
			// Returning true makes ASP.NET call RaisePostDataChangedEvent; the comparison is by
			// joined text, so "2,1" after "1,2" counts as a change.
			return string.Join(",", SelectedIDs) != string.Join(",", _SelectedBeforePostBack);
		}

		/// <summary>Raises ItemSelected for each item selected or deselected in the browser.</summary>
		public void RaisePostDataChangedEvent()
		{
			if (ItemSelected == null)
				return;
			string[] after = SelectedIDs;
			// Keys present now but not before raise ItemSelected with false as the last argument;
			// keys dropped raise it with true. Example: {1,2} becoming {2,3} raises for 3 with
			// false and for 1 with true.
			foreach (string id in after)
				if (Array.IndexOf(_SelectedBeforePostBack, id) < 0)
					ItemSelected(this, new SuperListingControlItemSelectionEventArgs(KeyValue(id), FindRow(id), ItemOf(FindRow(id)), false));
			foreach (string id in _SelectedBeforePostBack)
				if (Array.IndexOf(after, id) < 0)
					ItemSelected(this, new SuperListingControlItemSelectionEventArgs(KeyValue(id), FindRow(id), ItemOf(FindRow(id)), true));
		}

		private string[] _SelectedBeforePostBack = new string[0];

		private string SettingsKey
		{
			// Keyed by page path and ClientID, so each listing on each page keeps its own settings
			// in the session.
			get { return "SLCSettings_" + Request.Path + "_" + ClientID; }
		}

		private void SaveSettings()
		{
			if (SaveCurrentSettings)
				Session[SettingsKey] = new string[] { ViewState["SortExpression"] as string, ViewState["SearchedString"] as string };
		}
		#endregion

		#region Overridable parts
		/// <summary>The script of a row's onmouseover.</summary>
		protected virtual string HighlightRowInSuperListingControl()
		{
			// arguments[0] hands the browser's event object to the client function.
			return "HighlightRowInSuperListingControl(arguments[0], this, '" + MouseOverItemCssClass + "');";
		}

		/// <summary>Registers the client script of the listing.</summary>
		protected virtual void RegisterJSScript()
		{
			// The shared key SLC includes the script file once even when several listings are on
			// the page.
			Page.RegisterClientScriptBlock("SLC", "<script type=\"text/javascript\" src=\"" + ResolveUrl("~/ClientScripts/SLC.js") + "\"></script>");
		}

		/// <summary>Marks the selected rows and sets the paging buttons.</summary>
		protected void DataGridForSuperListing_PreRender(object sender, EventArgs e)
		{
			// Runs after BindGrid, so keys of rows that have left the data are dropped before the
			// selected rows get SelectedItemStyle.
			CheckExistenceOfSelectedItems();
			foreach (DataGridItem row in DataGridForSuperListing.Items)
				if (SelectedRecordsMemo.Contains(row.Cells[IndexOfPrimaryDataGridColumn].Text))
					foreach (TableCell cell in row.Cells)
						cell.ApplyStyle(DataGridForSuperListing.SelectedItemStyle);
			// The paging chrome shows when there is more than one page or when hiding on a single
			// page is switched off.
			TableForPaging.Visible = !HidePagingControlsOnSinglePage || GetNumberOfPages > 1;
			ImageButtonMoveToFirstPage.Enabled = ImageButtonMoveToPreviousPage.Enabled = DataGridForSuperListing.CurrentPageIndex > 0;
			ImageButtonMoveToNextPage.Enabled = ImageButtonMoveToLastPage.Enabled = DataGridForSuperListing.CurrentPageIndex < GetNumberOfPages - 1;
			// NumberOfAllRecordsMessage is a format string whose {0} receives the total row count,
			// not the filtered count.
			LabelNumberOfRecords.Text = string.Format(NumberOfAllRecordsMessage, NumberOfItems);
			// Disabling comes last, so it overrides the paging buttons just enabled.
			DisableAllControls();
		}

		/// <summary>Raises AdditionalItemInfo for a row and shows what the handler puts in the cell in a row below it.</summary>
		protected void CreateAdditionalItem(string rowId, DataGridItem row)
		{
			if (AdditionalItemInfo == null)
				return;
			// The extra row is a separator item with one cell spanning all of the row's cells.
			DataGridItem item = new DataGridItem(-1, -1, ListItemType.Separator);
			TableCell cell = new TableCell();
			cell.ColumnSpan = row.Cells.Count;
			item.Cells.Add(cell);
			DataRow dataRow = FindRow(rowId);
			AdditionalItemInfo(this, new SuperListingControlAdditionalItemInfoEventArgs(KeyValue(rowId), dataRow, ItemOf(dataRow), cell));
			// Inserted only when the handler filled the cell; the DataGrid renders its rows in the
			// Table at Controls[0], and the new row goes right below the given row.
			if (cell.HasControls() || cell.Text.Length > 0)
			{
				Table table = (Table)DataGridForSuperListing.Controls[0];
				table.Rows.AddAt(table.Rows.GetRowIndex(row) + 1, item);
			}
		}

		protected void DisableAllControls()
		{
			if (Enabled)
				return;
			foreach (WebControl control in new WebControl[] { TextBoxSearchCriterias, DropDownListGoToPageNumber, ImageButtonMoveToFirstPage, ImageButtonMoveToPreviousPage,
				ImageButtonMoveToNextPage, ImageButtonMoveToLastPage, ImageButtonExtendedSearch, ImageButtonExtendedShowAllEntries, ImageButtonExtendedSelectAllItems,
				ImageButtonExtendedUnSelectAllItems, ImageButtonExtendedSwapItems, ImageButtonExtendedDeleteSelectedItems, ExportToCSVImageButtonExtended, ImageButtonExtendedPrint })
				control.Enabled = false;
		}

		/// <summary>Sends the listed rows (search and sort applied) as a CSV file; false when there is nothing to send.</summary>
		public bool ExportToCSV()
		{
			if (_DataSourceDataTable == null || _DataSourceDataTable.DefaultView.Count == 0)
				return false;
			ArrayList columns = new ArrayList();
			StringBuilder csv = new StringBuilder();
			// CSV columns are the visible grid columns whose DataField or DataTextField exists in
			// the listing table; the header row uses their HeaderText.
			foreach (DataGridColumn column in DataGridForSuperListing.Columns)
			{
				System.Reflection.PropertyInfo property = column.GetType().GetProperty("DataField");
				if (property == null)
					property = column.GetType().GetProperty("DataTextField");
				string field = property == null ? null : property.GetValue(column, null) as string;
				if (column.Visible && field != null && _DataSourceDataTable.Columns.Contains(field))
				{
					// Fields are separated by semicolons and every value is quoted.
					csv.Append(columns.Count > 0 ? ";" : string.Empty).Append(CsvValue(column.HeaderText));
					columns.Add(field);
				}
			}
			csv.Append("\r\n");
			foreach (DataRowView row in _DataSourceDataTable.DefaultView)
			{
				for (int i = 0; i < columns.Count; i++)
				{
					object value = row[(string)columns[i]];
					// Cells holding controls are exported as empty text.
					csv.Append(i > 0 ? ";" : string.Empty).Append(CsvValue(value is Control ? string.Empty : Convert.ToString(value)));
				}
				csv.Append("\r\n");
			}
			Response.Clear();
			Response.ContentType = "text/csv";
			Response.ContentEncoding = Encoding.UTF8;
			Response.AddHeader("Content-Disposition", "attachment; filename=" + ID + ".csv");
			// The leading U+FEFF character is a byte order mark, so readers recognize the text as
			// UTF-8.
			Response.Write("\uFEFF" + csv.ToString());
			// Response.End stops the rest of the page, so no HTML follows the file.
			Response.End();
			return true;
		}

		private static string CsvValue(string value)
		{
			// Example: the value a"b is written as "a""b", and null as two quotes.
			return "\"" + (value == null ? string.Empty : value.Replace("\"", "\"\"")) + "\"";
		}
		#endregion

		#region Button handlers
		private void ImageButtonExtendedSearch_Click(object sender, ImageClickEventArgs e)
		{
			// A new search goes back to the first page, since the old page may not exist among the
			// matches.
			ViewState["SearchedString"] = TextBoxSearchCriterias.Text.Trim();
			ViewState["PageIndex"] = 0;
			SaveSettings();
			if (_DataSourceDataTable != null)
				ApplyViewSettings();
		}

		private void ImageButtonExtendedShowAllEntries_Click(object sender, ImageClickEventArgs e)
		{
			// The page index is not reset here; BindGrid clamps it to the pages that exist.
			ViewState["SearchedString"] = null;
			TextBoxSearchCriterias.Text = string.Empty;
			SaveSettings();
			if (_DataSourceDataTable != null)
				ApplyViewSettings();
		}

		private void ImageButtonExtendedSelectAllItems_Click(object sender, ImageClickEventArgs e)
		{
			// Selects every row the current search leaves, on all pages, not only the shown one.
			SelectedRecordsMemo.Clear();
			if (_DataSourceDataTable != null)
				foreach (DataRowView row in _DataSourceDataTable.DefaultView)
					SelectedRecordsMemo.Add(Convert.ToString(row[DataKeyField]));
		}

		protected virtual void ImageButtonExtendedUnSelectAllItems_Click(object sender, ImageClickEventArgs e)
		{
			SelectedRecordsMemo.Clear();
		}

		private void ImageButtonExtendedSwapItems_Click(object sender, ImageClickEventArgs e)
		{
			// Swapping needs exactly two selected keys, passed with their source-typed keys and
			// items.
			if (ItemsSwapping != null && SelectedRecordsMemo.Count == 2)
				ItemsSwapping(this, new SuperListingControlItemsSwapEventArgs(KeyValues(SelectedIDs), SelectedDataSourceObjectItems));
		}

		private void ImageButtonExtendedDeleteSelectedItems_Click(object sender, ImageClickEventArgs e)
		{
			if (ItemsDeleting != null && SelectedRecordsMemo.Count > 0)
			{
				// Handlers get the source-typed keys and the items before the selection is
				// cleared.
				ItemsDeleting(this, new SuperListingControlItemsDeleteEventArgs(KeyValues(SelectedIDs), SelectedDataSourceObjectItems));
				SelectedRecordsMemo.Clear();
			}
		}

		private void ExportToCSVImageButtonExtended_Click(object sender, ImageClickEventArgs e)
		{
			ExportData = true;
		}

		/// <summary>Hands the listed rows and the columns to PrintSLC.aspx through the session.</summary>
		private void ImageButtonExtendedPrint_Click(object sender, ImageClickEventArgs e)
		{
			if (_DataSourceDataTable == null)
				return;
			// The 32-digit Guid in N format keeps the session entries of separate print requests
			// apart.
			string id = Guid.NewGuid().ToString("N");
			// ToTable copies only the rows the search leaves, in the current sort order.
			Session["DataTable_" + id] = _DataSourceDataTable.DefaultView.ToTable();
			Session["Columns_" + id] = DataGridForSuperListing.Columns;
			Page.RegisterStartupScript("SLCPrint_" + ClientID, "<script type=\"text/javascript\">window.open('"
				+ ResolveUrl("~/DesktopModules/PrintSLC.aspx") + "?id=" + id + "', '_blank');</script>");
		}

		private void Paging_Command(object sender, CommandEventArgs e)
		{
			// The command name of each paging button is the action DoPaging switches on.
			DoPaging(e.CommandName, 0);
		}

		private void DropDownListGoToPageNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			DoPaging("MoveToPageIndex", DropDownListGoToPageNumber.SelectedIndex);
		}
		#endregion

		#region Types
		/// <summary>The selected keys, kept in the view state of the listing.</summary>
		public class SelectedRecords
		{
			private StateBag _ViewState;

			public SelectedRecords(StateBag viewState)
			{
				// Holds the owner's StateBag, so every change goes straight into view state and
				// survives postbacks.
				_ViewState = viewState;
			}

			public string[] IDs
			{
				// An unset entry reads as an empty array.
				get { return _ViewState["SelectedIDs"] == null ? new string[0] : (string[])_ViewState["SelectedIDs"]; }
			}

			public int Count
			{
				get { return IDs.Length; }
			}

			/// <summary>Set when the selection is given by code: the listing then shows the page of the first selected row.</summary>
			public bool IsPagingRequied
			{
				get { return _ViewState["SelectedIDsPaging"] != null && (bool)_ViewState["SelectedIDsPaging"]; }
				set { _ViewState["SelectedIDsPaging"] = value; }
			}

			public bool Contains(string id)
			{
				// An exact, case-sensitive match on the key text.
				return Array.IndexOf(IDs, id) >= 0;
			}

			public void Clear()
			{
				_ViewState["SelectedIDs"] = new string[0];
				// Clear also resets IsPagingRequied; callers that need the flag save it first.
				IsPagingRequied = false;
			}

			public void Add(string id)
			{
				Add(new string[] { id });
			}

			public void Add(string[] ids)
			{
				// Keeps the existing order and appends new keys, skipping null, empty and
				// duplicate ones: {"1","2"} plus {"2","","3"} gives {"1","2","3"}.
				ArrayList list = new ArrayList(IDs);
				if (ids != null)
					foreach (string id in ids)
						if (id != null && id.Length > 0 && !list.Contains(id))
							list.Add(id);
				// A new array is written back, so the change is stored under the view state key.
				_ViewState["SelectedIDs"] = (string[])list.ToArray(typeof(string));
			}
		}

		/// <summary>The searched text and its words.</summary>
		public class SearchingCapabilities
		{
			private string _OriginalSearchedString;

			public SearchingCapabilities(string searchedString)
			{
				// Null becomes an empty string, so callers can test Length without a null check.
				_OriginalSearchedString = searchedString == null ? string.Empty : searchedString;
			}

			public string OriginalSearchedString
			{
				get { return _OriginalSearchedString; }
			}

			public string[] SearchCriterias
			{
				get
				{
					ArrayList words = new ArrayList();
					// Split on spaces and tabs with empty pieces dropped: two spaces, ab, a tab,
					// cd and a space give {"ab","cd"}.
					foreach (string word in _OriginalSearchedString.Split(' ', '\t'))
						if (word.Length > 0)
							words.Add(word);
					return (string[])words.ToArray(typeof(string));
				}
			}
		}
		#endregion
	}
}
