using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Core.Customization.UserFields;
using Pharma.Services;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Pharma resource and sub-resource of a contact; its value is "resourceId;subResourceId".
	/// </summary>
	public class ReportDefinitionSubResource : ReportDefinitionBaseControl
	{
		protected DropDownList DropDownListResource;
		protected DropDownList DropDownListSubResource;

		public override void GetLookupFromUserField(UserField uf)
		{
			// The empty first item lets "none" be kept as an empty id.
			DropDownListResource.Items.Add(new ListItem(string.Empty, string.Empty));
			FillList(DropDownListResource, ResourceServices.DBGetResources(), "id_item", "value");
			DropDownListSubResource.Items.Add(new ListItem(string.Empty, string.Empty));
			FillList(DropDownListSubResource, ResourceServices.DBGetSubResources(), "id_item", "value");
		}

		public override Control BaseControl
		{
			get { return DropDownListResource; }
		}

		public override object ControlValue
		{
			// Nothing chosen gives ";". A resource without a sub-resource, e.g. 12, gives "12;".
			get { return DropDownListResource.SelectedValue + ";" + DropDownListSubResource.SelectedValue; }
			set
			{
				// The added ";" makes ids[1] always exist: "12" becomes "12;", giving "12" and "".
				// Null becomes ";", giving "" and "".
				string[] ids = (Convert.ToString(value) + ";").Split(';');
				SetDDValue(DropDownListResource, ids[0]);
				SetDDValue(DropDownListSubResource, ids[1]);
			}
		}
	}
}
