using System;
using System.Text;
using System.Web.UI.WebControls;

using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Services;

namespace ASPNetPortal.DesktopModules.Campaigns
{
	/// <summary>
	/// The dependencies browser of a campaign (CampaignID): firms, persons, activities and business
	/// opportunities that the page's script fills through WebService/Dependencies.asmx (everything,
	/// what is linked to the clicked item, or what a search finds), keeping its view in the user's
	/// saved state. Import takes the firms and persons that the service put aside (CreateCampaign)
	/// into the campaign.
	/// </summary>
	public class Dependencies : Dorledex.Portal
	{
		protected Button ButtonImport;
		protected HyperLink LinkBack;

		public static string GetRedirectURL(int campaignId)
		{
			return Portal.GetRedirectURL(typeof(Dependencies), "CampaignID", campaignId.ToString());
		}

		private int CampaignID
		{
			get { return Convert.ToInt32(Request["CampaignID"]); }
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			ButtonImport.Click += new EventHandler(ButtonImport_Click);
			if (Request["ClearState"] != null)
				global::WebService.Dependencies.ClearState();
		}

		// the contacts of view_CON_Contacts as the campaign's contacts
		private static CampaignContactMapping Mapping()
		{
			CampaignContactMapping mapping = new CampaignContactMapping();
			mapping.Name = "Name"; mapping.IsNameMappedToField = true;
			mapping.Street = "Street"; mapping.IsStreetMappedToField = true;
			mapping.City = "City"; mapping.IsCityMappedToField = true;
			mapping.Country = "Country"; mapping.IsCountryMappedToField = true;
			mapping.ICO = "ICO"; mapping.IsICOMappedToField = true;
			mapping.DIC = "DIC"; mapping.IsDICMappedToField = true;
			mapping.ZIPCode = "ZIPCode"; mapping.IsZIPCodeMappedToField = true;
			mapping.TitleBefore = "TitleBefore"; mapping.IsTitleBeforeMappedToField = true;
			mapping.TitleAfter = "TitleAfter"; mapping.IsTitleAfterMappedToField = true;
			mapping.FirstName = "FirstName"; mapping.IsFirstNameMappedToField = true;
			mapping.LastName = "LastName"; mapping.IsLastNameMappedToField = true;
			mapping.Phone = "Phone"; mapping.IsPhoneMappedToField = true;
			mapping.MobilePhone = "MobilePhone"; mapping.IsMobilePhoneMappedToField = true;
			mapping.Fax = "Fax"; mapping.IsFaxMappedToField = true;
			mapping.Email = "Email"; mapping.IsEmailMappedToField = true;
			mapping.ClientNote = "Note"; mapping.IsClientNoteMappedToField = true;
			mapping.Source = "Dependencies";
			mapping.SystemId = "id_Contact"; mapping.IsSystemIdMappedToField = true;
			return mapping;
		}

		private void ButtonImport_Click(object sender, EventArgs e)
		{
			Campaign campaign = CampaignServices.GetCampaignByPrimaryKey(CampaignID);
			CampaignServices.CreateCampaign(null, null, null, null, ReportTypes.Dependencies, Mapping(), campaign);
			Response.Redirect(GetRedirectURL(typeof(CampaignContactsList), "CampaignID", CampaignID.ToString()));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ButtonImport.Text = _["CAMPAIGNS_Dependencies_Import"];
			ButtonImport.Attributes["onclick"] = "return Dependencies_CreateCampaign();";
			LinkBack.Text = _["CAMPAIGNS_CampaignContactDetail_List"];
			LinkBack.NavigateUrl = GetRedirectURL(typeof(CampaignContactsList), "CampaignID", CampaignID.ToString());

			// the user's saved view for the script: [EntityType, Operation, ClickOn, Param, SearchKey] per list
			StringBuilder state = new StringBuilder("var Dependencies_SavedState = [");
			global::WebService.DataFilter[] filters = global::WebService.Dependencies.GetState();
			if (filters != null)
				for (int i = 0; i < filters.Length; i++)
					state.AppendFormat("{0}['{1}','{2}','{3}','{4}','{5}']", i == 0 ? "" : ",",
						Js(filters[i].EntityType), Js(filters[i].Operation), Js(filters[i].ClickOn), Js(filters[i].Param), Js(filters[i].SearchKey));
			state.Append("];\nvar Dependencies_ServiceUrl = '" + ResolveUrl("~/WebService/Dependencies.asmx") + "';\n");
			Page.RegisterClientScriptBlock("DependenciesState", "<script type=\"text/javascript\">\n" + state + "</script>\n");
		}

		private static string Js(string text)
		{
			return System.Web.HttpUtility.JavaScriptStringEncode(text == null ? "" : text);
		}
	}
}
