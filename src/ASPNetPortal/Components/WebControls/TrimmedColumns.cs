/*
 * Grid columns for the listing grids. Each column translates its header text as a resource key
 * during Initialize. TrimmedBoundColumn shortens displayed text and binds the full formatted value
 * into the cell tooltip of data rows, while TrimmedHyperLinkColumn only shortens its link text.
 */
using System;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>Bound column of the listing grids (its header text is a resource key).</summary>
	public class BoundColumn : System.Web.UI.WebControls.BoundColumn
	{
		public override void Initialize()
		{
			HeaderText = Talteria.CRM.Core.Localization.Translator.ReturnLocString(HeaderText);
			base.Initialize();
		}
	}

	/// <summary>Bound column whose texts longer than TrimmedStringLength are cut, the full text in the tooltip.</summary>
	public class TrimmedBoundColumn : BoundColumn
	{
		private int _TrimmedStringLength = 50;

		public int TrimmedStringLength
		{
			get { return _TrimmedStringLength; }
			set { _TrimmedStringLength = value; }
		}

		protected override string FormatDataValue(object dataValue)
		{
			string text = base.FormatDataValue(dataValue);
			// Example: with the default 50, a 60-character text shows its first 50 characters plus
			// "...", 53 in all; a text of exactly 50 stays unchanged.
			return text.Length > _TrimmedStringLength ? text.Substring(0, _TrimmedStringLength) + "..." : text;
		}

		public override void InitializeCell(TableCell cell, int columnIndex, ListItemType itemType)
		{
			base.InitializeCell(cell, columnIndex, itemType);
			// Header, footer and separator cells get no tooltip handler, since they have no data
			// item to read.
			if (itemType == ListItemType.Item || itemType == ListItemType.AlternatingItem || itemType == ListItemType.SelectedItem || itemType == ListItemType.EditItem)
				cell.DataBinding += new EventHandler(Cell_DataBinding);
		}

		private void Cell_DataBinding(object sender, EventArgs e)
		{
			TableCell cell = (TableCell)sender;
			// The tooltip re-reads DataField and formats it through the base method, not the
			// trimming override, so it holds the untrimmed text.
			object value = System.Web.UI.DataBinder.Eval(((DataGridItem)cell.NamingContainer).DataItem, DataField);
			cell.ToolTip = value == null || value == DBNull.Value ? string.Empty : base.FormatDataValue(value);
		}
	}

	/// <summary>Hyperlink column whose texts longer than TrimmedStringLength are cut, the full text in the tooltip.</summary>
	public class TrimmedHyperLinkColumn : HyperLinkColumn
	{
		private int _TrimmedStringLength = 50;

		public int TrimmedStringLength
		{
			get { return _TrimmedStringLength; }
			set { _TrimmedStringLength = value; }
		}

		public override void Initialize()
		{
			HeaderText = Talteria.CRM.Core.Localization.Translator.ReturnLocString(HeaderText);
			base.Initialize();
		}

		protected override string FormatDataTextValue(object dataTextValue)
		{
			string text = base.FormatDataTextValue(dataTextValue);
			// Only the shown link text is trimmed; the link's URL is formatted by a separate
			// method.
			return text.Length > _TrimmedStringLength ? text.Substring(0, _TrimmedStringLength) + "..." : text;
		}
	}
}
