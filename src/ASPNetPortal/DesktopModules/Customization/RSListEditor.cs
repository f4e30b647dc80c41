using System;
using System.Web.UI.WebControls;
using Ixleria.Core.Customization.Lists;
using ListItem = Ixleria.Core.Customization.Lists.ListItem;

namespace ASPNetPortal.DesktopModules.Customization
{
	/// <summary>
	/// Editor of a simple list over the table TableName (id_Item, Value, IsActive[, IsReadOnly]; set
	/// in the markup): the items in a grid, one chosen (Select) into the item editor, which adds,
	/// changes or deletes it (an item still in use is deactivated instead). A value already in the
	/// list is refused. Read-only items can't be chosen. The base of the list editor control and of
	/// the admin pages' list controls, whose markup holds GridItems, ItemEditor and LabelMessage.
	/// </summary>
	public class RSListEditor : System.Web.UI.UserControl
	{
		protected DataGrid GridItems;
		protected ListItemEditor ItemEditor;
		protected Label LabelMessage;

		private string tableName;
		private IGeneralSimpleList list;

		public event EventHandler ItemAdded;
		public event EventHandler ItemDeleted;
		public event EventHandler ItemUpdated;

		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		public IGeneralSimpleList List
		{
			get
			{
				if (list == null)
					list = new GeneralSimpleList(tableName);
				return list;
			}
		}

		private void BindItems()
		{
			GridItems.DataSource = List.ListItems();
			GridItems.DataBind();
		}

		private void GridItems_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			IListItem item = e.Item.DataItem as IListItem;
			if (item != null && item.IsReadOnly)
				e.Item.Cells[0].Enabled = false;
		}

		private void GridItems_ItemCommand(object sender, DataGridCommandEventArgs e)
		{
			if (e.CommandName == "Select")
				ItemEditor.Edit(List.GetItemByKey((int)GridItems.DataKeys[e.Item.ItemIndex]));
		}

		private void ItemEditor_ItemEdited(object sender, ListItemEditorEventArgs e)
		{
			EventHandler done;
			if (e.Mode == ListItemEditor.ModeTypes.Delete)
			{
				List.DeleteItem(e.Key);
				done = ItemDeleted;
			}
			else
			{
				bool newValue = e.Mode == ListItemEditor.ModeTypes.Insert || string.Compare(List.GetItemByKey(e.Key).Value, e.Value, true) != 0;
				if (newValue && List.IsItemExisting(e.Value))
				{
					LabelMessage.Text = ASPNetPortal._.__["CUSTOMIZATION_ListEditor_ItemExists"];
					return;
				}
				if (e.Mode == ListItemEditor.ModeTypes.Insert)
				{
					List.CreateItem(new ListItem(e.Value, e.IsActive));
					done = ItemAdded;
				}
				else
				{
					List.UpDateItem(new ListItem(e.Key, e.Value, e.IsActive));
					done = ItemUpdated;
				}
			}

			ItemEditor.New();
			BindItems();
			if (done != null)
				done(this, EventArgs.Empty);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			LabelMessage.Text = string.Empty;
			if (!IsPostBack)
			{
				ItemEditor.New();
				BindItems();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			GridItems.ItemDataBound += new DataGridItemEventHandler(GridItems_ItemDataBound);
			GridItems.ItemCommand += new DataGridCommandEventHandler(GridItems_ItemCommand);
			ItemEditor.ItemEdited += new ListItemEditorEventHandler(ItemEditor_ItemEdited);
			base.OnInit(e);
		}
	}

	/// <summary>
	/// The list editor control (DesktopModules/Customization/ListEditor.ascx) that pages place with
	/// the table it edits.
	/// </summary>
	public class ListEditor : RSListEditor
	{
	}
}
