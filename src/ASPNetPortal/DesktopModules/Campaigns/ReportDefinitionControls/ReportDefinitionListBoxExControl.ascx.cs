using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Multi-choice user field: a list box of the field's look-up items; its value is the array of
	/// the chosen values (stored ';'-joined by the loader).
	/// </summary>
	public class ReportDefinitionListBoxExControl : ReportDefinitionBaseControl
	{
		protected ListBox ListBoxValue;

		public override Control BaseControl
		{
			get { return ListBoxValue; }
		}

		public override object ControlValue
		{
			get
			{
				ArrayList values = new ArrayList();
				foreach (ListItem item in ListBoxValue.Items)
					if (item.Selected) values.Add(item.Value);
				return (string[])values.ToArray(typeof(string));
			}
			set
			{
				string[] values = value as string[];
				if (values == null) values = Convert.ToString(value).Split(';');
				ListBoxValue.ClearSelection();
				foreach (string v in values)
				{
					ListItem item = ListBoxValue.Items.FindByValue(v);
					if (item != null) item.Selected = true;
				}
			}
		}
	}
}
