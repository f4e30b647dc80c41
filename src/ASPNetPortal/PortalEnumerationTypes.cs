/*
 * Groups the portal's enumerations as types nested in a class that has only an empty constructor.
 * Several members are aliases for an earlier member's value, so they compare equal and store the
 * same number.
 */
namespace ASPNetPortal
{
	/// <summary>
	/// Summary description for PortalEnumerationTypes.
	/// </summary>
	public class PortalEnumerationTypes
	{
		// EditRightsType
		public enum EditRightsType {
			NoRights,
			TabEditRights,
			TabAndModuleClassEditRights,
			AllEditRights,
			/// <summary>
			/// AllRights and AddEditDelete both equal AllEditRights (3), so a switch cannot list
			/// them as separate cases.
			/// </summary>
			AllRights = AllEditRights,
			AddEditDelete = AllEditRights
			}

		// RemovedTabAction
		public enum RemovedTabAction {
			Hide,
			Disable
		}

		public enum ColorStyles {
			ContactsColorStyle,
			ActivitiesColorStyle,
			CompanyColorStyle,
			BusinessOpportunitiesColorStyle,
			ReportsColorStyle,
			WinXPDefaultDesktop,
			CampaignColorStyle,
			Calendar,
			Business,
			Campaigns,
			Reports,
			DarkBlueStyle,
			ListView = BusinessOpportunitiesColorStyle,
			BusinessOpportunity = BusinessOpportunitiesColorStyle,
		}

		// TabSeparatorPosition
		public enum TabSeparatorPosition {
			BeforeTab,
			AfterTab,
			Before = BeforeTab,
			Middle = AfterTab,
			rightSide = AfterTab
		}

		public PortalEnumerationTypes()
		{
		}
	}
}
