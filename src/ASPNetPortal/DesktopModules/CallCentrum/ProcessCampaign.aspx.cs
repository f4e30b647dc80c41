using System;

namespace ASPNetPortal.DesktopModules.CallCentrum
{
	/// <summary>
	/// Page of the operator's call screen (ProcessCampaignControl): which contacts of which campaign
	/// and operator it steps through comes in the query (Validation, AllContact, ShowBackCall,
	/// IdCampaign, IdOperator, or IdContactInCampaign for one contact and its list).
	/// </summary>
	public class ProcessCampaign : Dorledex.Portal
	{
		protected ProcessCampaignControl ProcessCampaignControl;

		public static string GetRedirectURL(int idContactInCampaign, bool validation, bool allContact, bool showBackCall)
		{
			return Portal.GetRedirectURL(typeof(ProcessCampaign), "IdContactInCampaign", idContactInCampaign.ToString(),
				"Validation", validation.ToString(), "AllContact", allContact.ToString(), "ShowBackCall", showBackCall.ToString());
		}

		public static string GetRedirectURL(bool validation, bool allContact, bool showBackCall, int idCampaign, int idOperator)
		{
			return Portal.GetRedirectURL(typeof(ProcessCampaign), "Validation", validation.ToString(), "AllContact", allContact.ToString(),
				"ShowBackCall", showBackCall.ToString(), "IdCampaign", idCampaign.ToString(), "IdOperator", idOperator.ToString());
		}
	}
}
