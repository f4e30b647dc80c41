using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Core.Customization.UserFields;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Yes/no user field as a drop-down; its value is "True" or "False".
	/// </summary>
	public class ReportDefinitionBoolControl : ReportDefinitionBaseControl
	{
		protected DropDownList DropDownListValue;

		public override void GetLookupFromUserField(UserField uf)
		{
			DropDownListValue.Items.Add(new ListItem(PortalGlobals.GlobalResourceManager["DEFAULT_Yes"], "True"));
			DropDownListValue.Items.Add(new ListItem(PortalGlobals.GlobalResourceManager["DEFAULT_No"], "False"));
		}

		public override Control BaseControl
		{
			get { return DropDownListValue; }
		}

		public override object ControlValue
		{
			get { return DropDownListValue.SelectedValue; }
			// Any value whose text is "true" in any case selects Yes. Everything else, including
			// null or "", selects No.
			set { SetDDValue(DropDownListValue, string.Compare(Convert.ToString(value), "true", true) == 0 ? "True" : "False"); }
		}
	}
}
