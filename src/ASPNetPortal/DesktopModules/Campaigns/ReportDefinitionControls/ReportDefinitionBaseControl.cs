using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Core;
using Ixleria.Core.Customization.UserFields;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Base of the report-definition (user-field) editors: a caption, a required flag, the entity the
	/// value belongs to, and the value of the editor's BaseControl. A required editor refuses an
	/// empty value through its validator RequiredValue (where its markup has one).
	/// </summary>
	public abstract class ReportDefinitionBaseControl : System.Web.UI.UserControl, Dorledex.Customization.UserFields.IEditor
	{
		protected Label LabelCaption;
		protected RequiredFieldValidator RequiredValue;
		private string m_Caption = string.Empty;
		private bool m_Required = false;
		private IKeyEntity m_Entity = null;

		public abstract Control BaseControl { get; }

		public abstract object ControlValue { get; set; }

		public string Caption
		{
			get { return m_Caption; }
			set { m_Caption = value; }
		}

		public bool Required
		{
			get { return m_Required; }
			set { m_Required = value; }
		}

		public IKeyEntity Entity
		{
			get { return m_Entity; }
			set { m_Entity = value; }
		}

		/// <summary>
		/// A list editor gets the field's look-up table (column 0 = value, column 1 = text) as its
		/// items, after those it already holds (on every load: the items are not kept in view state).
		/// </summary>
		public virtual void GetLookupFromUserField(UserField uf)
		{
			ListControl list = BaseControl as ListControl;
			if (list == null) return;
			DataTable dt = uf.GetLookUpTablesByColumnName();
			if (dt != null && dt.Columns.Count > 1)
				FillList(list, dt, dt.Columns[0].ColumnName, dt.Columns[1].ColumnName);
		}

		protected static void FillList(ListControl list, DataTable dt, string valueColumn, string textColumn)
		{
			foreach (DataRow row in dt.Rows)
				list.Items.Add(new ListItem(Convert.ToString(row[textColumn]), Convert.ToString(row[valueColumn])));
		}

		/// <summary>
		/// Selects the item of the value; a value not in the list is added as an item.
		/// </summary>
		protected void SetDDValue(ListControl list, object value)
		{
			string text = Convert.ToString(value);
			ListItem item = list.Items.FindByValue(text);
			if (item == null)
			{
				item = new ListItem(text, text);
				list.Items.Add(item);
			}
			list.ClearSelection();
			item.Selected = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			if (RequiredValue != null)
				RequiredValue.Enabled = Required;
			base.OnLoad(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (LabelCaption != null)
				LabelCaption.Text = Required ? Caption + " *" : Caption;
			base.OnPreRender(e);
		}
	}
}
