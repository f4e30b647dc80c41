namespace Dorledex.Components
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using IEWebControls = Microsoft.Web.UI.WebControls;

	/// <summary>
	/// Helpers of the detail pages: the CRM objects the current page shows (its context for the
	/// headers), property reading, selected contacts, unlicensed tabs.
	/// </summary>
	public partial class Functions
	{
		private static ASPNetPortal.ICRMWebPage CRMPage
		{
			get { return HttpContext.Current == null ? null : HttpContext.Current.Handler as ASPNetPortal.ICRMWebPage; }
		}

		/// <summary>The firm (centre) the current page shows, or null.</summary>
		public static IBasicHeadQuarters HQ
		{
			get { return CRMPage == null ? null : CRMPage.HeadQuarter; }
		}

		public static IBasicPerson Person
		{
			get { return CRMPage == null ? null : CRMPage.Person; }
		}

		public static Ixleria.Torlafen.Activities.Entities.IBusinessOpportunity BO
		{
			get { return CRMPage == null ? null : CRMPage.BusinessOpportunity; }
		}

		/// <summary>The service resource a service page shows; it puts it in the request's items.</summary>
		public static object Resource
		{
			get { return HttpContext.Current == null ? null : HttpContext.Current.Items["Resource"]; }
		}

		/// <summary>The campaign of the query key CampaignID, or null.</summary>
		public static ASPNetPortal.Components.Campaigns.Entities.Campaign Camp
		{
			get
			{
				int id = QueryInt("CampaignID");
				return id == 0 ? null : ASPNetPortal.Components.Campaigns.Services.CampaignServices.GetCampaignByPrimaryKey(id);
			}
		}

		/// <summary>The campaign contact of the query key CampaignContactID, or null.</summary>
		public static ASPNetPortal.Components.Campaigns.Entities.CampaignContact CampContact
		{
			get
			{
				int id = QueryInt("CampaignContactID");
				return id == 0 ? null : ASPNetPortal.Components.Campaigns.Services.CampaignContactServices.GetCampaignContactByPrimaryKey(id);
			}
		}

		/// <summary>The call-centre campaign of the query key IdCampaign, or null.</summary>
		public static CallCentrum.Entities.Campaign CCCamp
		{
			get
			{
				int id = QueryInt("IdCampaign");
				return id == 0 ? null : CallCentrum.Services.CampaignServices.GetCampaignById(id);
			}
		}

		/// <summary>
		/// The contact a page shows that names it in no query key of its own (set by its control for
		/// the request, as the Omega invoicing request does with its firm); Null when none.
		/// </summary>
		public static Ixleria.Torlafen.Activities.Shared.NullableGuid ContactId
		{
			get
			{
				object id = HttpContext.Current == null ? null : HttpContext.Current.Items["ContactId"];
				return id == null ? Ixleria.Torlafen.Activities.Shared.NullableGuid.Null : (Ixleria.Torlafen.Activities.Shared.NullableGuid)id;
			}
			set { HttpContext.Current.Items["ContactId"] = value; }
		}

		private static int QueryInt(string key)
		{
			if (HttpContext.Current == null || !ASPNetPortal.Functions.IsConvertibleToInt32(HttpContext.Current.Request[key]))
				return 0;
			return int.Parse(HttpContext.Current.Request[key]);
		}

		/// <summary>The value of the object's property of that name; null when it has none.</summary>
		public static object CheckPropertyExistence(object item, string propertyName)
		{
			if (item == null)
				return null;
			System.Reflection.PropertyInfo property = item.GetType().GetProperty(propertyName);
			return property == null ? null : property.GetValue(item, null);
		}

		/// <summary>The names of the contacts, joined with ", ".</summary>
		public static string GetNamesFromSelectedContacts(object[] contacts)
		{
			ArrayList names = new ArrayList();
			foreach (object contact in contacts)
				names.Add(Convert.ToString(CheckPropertyExistence(contact, "Name")));
			return string.Join(", ", (string[])names.ToArray(typeof(string)));
		}

		public static IBasicContact[] GetArrayOfUndeletedContacts(IBasicContact[] contacts)
		{
			ArrayList undeleted = new ArrayList();
			foreach (IBasicContact contact in contacts)
				if (!contact.IsDeleted)
					undeleted.Add(contact);
			return (IBasicContact[])undeleted.ToArray(typeof(IBasicContact));
		}

		/// <summary>
		/// Removes the tabs of these IDs, each with the separator on the given side of it.
		/// </summary>
		public static void RemoveUnusedTabs(string[] tabIds, IEWebControls.TabStrip tabStrip, ASPNetPortal.PortalEnumerationTypes.TabSeparatorPosition separatorPosition)
		{
			foreach (string tabId in tabIds)
				for (int i = 0; i < tabStrip.Items.Count; i++)
					if (tabStrip.Items[i] is IEWebControls.Tab && tabStrip.Items[i].ID == tabId)
					{
						int separator = separatorPosition == ASPNetPortal.PortalEnumerationTypes.TabSeparatorPosition.BeforeTab ? i - 1 : i + 1;
						IEWebControls.TabItem tab = tabStrip.Items[i];
						if (separator >= 0 && separator < tabStrip.Items.Count && tabStrip.Items[separator] is IEWebControls.TabSeparator)
							tabStrip.Items.Remove(tabStrip.Items[separator]);
						tabStrip.Items.Remove(tab);
						break;
					}
		}

		public static void RemoveUnusedPageViews(string[] pageViewIds, IEWebControls.MultiPage multiPage)
		{
			foreach (string pageViewId in pageViewIds)
			{
				Control pageView = multiPage.FindControl(pageViewId);
				if (pageView != null && pageView.Parent == multiPage)
					multiPage.Controls.Remove(pageView);
			}
		}

		/// <summary>Shows the message in a message box when the control's page has loaded.</summary>
		public static void RegisterInformingFunction(Control control, string message)
		{
			RegisterInformingFunction(control.Page, message);
		}
	}
}
