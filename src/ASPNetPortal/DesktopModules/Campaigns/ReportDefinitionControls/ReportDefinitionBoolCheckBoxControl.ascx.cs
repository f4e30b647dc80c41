using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Yes/no user field as a check box; its value is the checked state.
	/// </summary>
	public class ReportDefinitionBoolCheckBoxControl : ReportDefinitionBaseControl
	{
		protected CheckBox CheckBoxValue;

		public override Control BaseControl
		{
			get { return CheckBoxValue; }
		}

		public override object ControlValue
		{
			get { return CheckBoxValue.Checked; }
			set { CheckBoxValue.Checked = string.Compare(Convert.ToString(value), "true", true) == 0; }
		}
	}
}
