using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Core.Customization.UserFields;
using ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls;

namespace Dorledex.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// One-choice user field: a drop-down of the field's look-up items after a "not chosen" item
	/// whose value is DefaultDropDownValue (saved as empty).
	/// </summary>
	public class ReportDefinitionDropDownControl : ReportDefinitionBaseControl
	{
		public static readonly string DefaultDropDownValue = "XXX";
		protected DropDownList DropDownListValue;

		public override void GetLookupFromUserField(UserField uf)
		{
			DropDownListValue.Items.Add(new ListItem("---", DefaultDropDownValue));
			base.GetLookupFromUserField(uf);
		}

		public override Control BaseControl
		{
			get { return DropDownListValue; }
		}

		public override object ControlValue
		{
			get { return DropDownListValue.SelectedValue; }
			set
			{
				string text = Convert.ToString(value);
				SetDDValue(DropDownListValue, text.Length == 0 ? DefaultDropDownValue : text);
			}
		}
	}
}
