using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Relation to another firm: the firm, the kind of relation (the field's look-up items) and a
	/// note; its value is the XML of FirmRelationControlData.
	/// </summary>
	public class ReportDefinitionFirmRelationControl : ReportDefinitionBaseControl
	{
		protected TextBox TextBoxFirm;
		protected DropDownList DropDownListRelation;
		protected TextBox TextBoxNote;

		public override Control BaseControl
		{
			get { return DropDownListRelation; }
		}

		public override object ControlValue
		{
			get
			{
				string relation = DropDownListRelation.SelectedItem == null ? string.Empty : DropDownListRelation.SelectedItem.Text;
				return new FirmRelationControlData(TextBoxFirm.Text, relation, TextBoxNote.Text).ToXml();
			}
			set
			{
				string xml = Convert.ToString(value);
				if (xml.Length == 0) return;
				FirmRelationControlData data = FirmRelationControlData.FromXml(xml);
				TextBoxFirm.Text = data.TripleWebServiceLookupFirms;
				ListItem item = DropDownListRelation.Items.FindByText(data.TripleDDList);
				if (item != null) SetDDValue(DropDownListRelation, item.Value);
				TextBoxNote.Text = data.TripleNote;
			}
		}
	}
}
