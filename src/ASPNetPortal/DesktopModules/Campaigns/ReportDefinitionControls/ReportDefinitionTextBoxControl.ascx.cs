using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Text user field (a code, a name, an amount or a date as written): a text box; its value is
	/// the text. The loader gives an empty Money S3 partner code (UFRelatedField) a generated one.
	/// </summary>
	public class ReportDefinitionTextBoxControl : ReportDefinitionBaseControl
	{
		protected TextBox TextBoxValue;

		public override Control BaseControl
		{
			get { return TextBoxValue; }
		}

		public override object ControlValue
		{
			get { return TextBoxValue.Text.Trim(); }
			set { TextBoxValue.Text = Convert.ToString(value); }
		}
	}
}
