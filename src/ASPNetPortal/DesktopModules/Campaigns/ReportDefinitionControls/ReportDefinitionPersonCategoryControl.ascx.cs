using Contacts.datalayer;
using Ixleria.Core.Customization.UserFields;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Person categories of a person: a multi-choice list of the active categories (value = code).
	/// </summary>
	public class ReportDefinitionPersonCategoryControl : ReportDefinitionListBoxExControl
	{
		public override void GetLookupFromUserField(UserField uf)
		{
			FillList(ListBoxValue, PersonCategoryDataLayer.GetAllActivePersonCategories(), "value", "Description");
		}
	}
}
