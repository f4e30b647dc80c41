namespace Dorledex.DesktopModules.MoneyS3
{
	using System;
	using System.Data;
	using Dorledex.MoneyS3.DataLayer;
	using Dorledex.MoneyS3.Entities;

	/// <summary>
	///		A code table of Money S3 that contacts are given (the module setting TypeOfTableItem:
	///		AddressKey or Activity): its items, a new one, a changed description and, of an address
	///		key, its colour and whether it shows in the semaphore. A double-click puts an item into
	///		the form.
	/// </summary>
	public class TableItemsControl : ASPNetPortal.PortalModuleControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl TableItems;
		protected System.Web.UI.WebControls.TextBox TextBoxKey;
		protected System.Web.UI.WebControls.TextBox TextBoxDescription;
		protected System.Web.UI.WebControls.TextBox TextBoxColor;
		protected System.Web.UI.WebControls.CheckBox CheckBoxDisplayInSemaphore;
		protected System.Web.UI.WebControls.Panel PanelColor;
		protected System.Web.UI.WebControls.Button ButtonAdd;
		protected System.Web.UI.WebControls.Button ButtonSave;

		private TypeOfTableItem TypeOfTableItem
		{
			get { return (TypeOfTableItem)Enum.Parse(typeof(TypeOfTableItem), Convert.ToString(Settings["TypeOfTableItem"])); }
		}

		private DataTable Items
		{
			get { return TableItemDataLayer.GetTable(TypeOfTableItem); }
		}

		protected override void OnInit(EventArgs e)
		{
			ButtonAdd.Click += new EventHandler(ButtonAdd_Click);
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			TableItems.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(TableItems_ItemDoubleClicked);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			PanelColor.Visible = TypeOfTableItem == TypeOfTableItem.AddressKey;
			Bind();
			base.OnLoad(e);
		}

		private void Bind()
		{
			TableItems.DataSource = Items;
			TableItems.DataBind();
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			TableItemDataLayer.AddTableItem(new TableItem(TypeOfTableItem, TextBoxKey.Text.Trim(), TextBoxDescription.Text.Trim()));
			SaveColor();
			Bind();
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			TableItemDataLayer.UpdateTableItem(new TableItem(TypeOfTableItem, TextBoxKey.Text.Trim(), TextBoxDescription.Text.Trim()));
			SaveColor();
			Bind();
		}

		/// <summary>
		/// The colour and the semaphore of the address key of the form's key.
		/// </summary>
		private void SaveColor()
		{
			if (TypeOfTableItem != TypeOfTableItem.AddressKey)
				return;
			foreach (DataRow row in Items.Rows)
				if (new AddressKey(row).Key == TextBoxKey.Text.Trim())
					TableItemDataLayer.UpdateAddressKeyColor(new AddressKey(row).PrimaryKey, TextBoxColor.Text.Trim(), CheckBoxDisplayInSemaphore.Checked);
		}

		private void TableItems_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
		{
			TextBoxKey.Text = Convert.ToString(e.SelectedDataRow["value"]);
			TextBoxDescription.Text = Convert.ToString(e.SelectedDataRow["Description"]);
			TextBoxColor.Text = Convert.ToString(e.SelectedDataRow["Color"]);
			CheckBoxDisplayInSemaphore.Checked = e.SelectedDataRow["DisplayInSemaphore"] is bool && (bool)e.SelectedDataRow["DisplayInSemaphore"];
		}
	}
}
