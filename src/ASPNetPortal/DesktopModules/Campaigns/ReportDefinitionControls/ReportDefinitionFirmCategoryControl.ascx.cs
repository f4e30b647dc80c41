using Contacts.datalayer;
using Ixleria.Core.Customization.UserFields;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Firm categories of a firm: a multi-choice list of the active categories (value = code).
	/// </summary>
	public class ReportDefinitionFirmCategoryControl : ReportDefinitionListBoxExControl
	{
		public override void GetLookupFromUserField(UserField uf)
		{
			FillList(ListBoxValue, FirmCategoryDataLayer.GetAllActiveFirmCategories(), "value", "Description");
		}
	}
}
