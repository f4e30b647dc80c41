using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Dorledex.Components.UserControls
{
	/// <summary>
	/// A list box of several choices. Binding puts a "not determined" item (notDeterminedText, value
	/// "") before the bound items; SelectedItems holds the chosen items other than that one.
	/// </summary>
	public class ListBoxEx : ListBox
	{
		public static string notDeterminedText = "---";

		public ListBoxEx()
		{
			SelectionMode = ListSelectionMode.Multiple;
		}

		public override void DataBind()
		{
			base.DataBind();
			Items.Insert(0, new ListItem(notDeterminedText, ""));
		}

		/// <summary>
		/// The chosen items (ListItem), not the "not determined" one.
		/// </summary>
		public List<ListItem> SelectedItems
		{
			get
			{
				List<ListItem> selected = new List<ListItem>();
				foreach (ListItem item in Items)
					if (item.Selected && item.Value.Length > 0)
						selected.Add(item);
				return selected;
			}
		}

		/// <summary>
		/// True when more than one item is chosen.
		/// </summary>
		public bool IsMultipleListItemSelected
		{
			get { return SelectedItems.Count > 1; }
		}
	}
}
