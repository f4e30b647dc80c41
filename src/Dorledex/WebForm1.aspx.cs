/*
 * Start page that sends each visitor to a landing page. Mobile devices go to the PDA home page,
 * users without the CRM tab go to the corporate portal, and CRM users go to their chosen home page
 * or, by default, to the last contact. Redirects go through ResponseRedirect, which either
 * redirects in place or emits a script that reopens the target in the named main CRM window. The
 * IdContact setter loads the contact that HeadQuarter then exposes, and Page_Load relies on it to
 * check that the last contact is not deleted.
 */
namespace Dorledex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Activities.Entities;
	using ASPNetPortal.DesktopModules.Contacts;
	using ASPNetPortal;
	using Talteria.CRM.Core.Entities;

	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : ASPNetPortal.Portal
	{
		public string title = string.Empty;

		public FirmDetail Detail;
		public FirmsWithDetail Firms;
		protected System.Web.UI.Control ListDiv;

		public override IBasicHeadQuarters HeadQuarter 
		{
			get { return hq; }
		}

		public override IBusinessOpportunity BusinessOpportunity 
		{
			get { return null; }
		}

		public override IBasicPerson Person 
		{
			get { return null; }
		}

		private IBasicHeadQuarters hq = null;

		/// <summary>
		/// The property is write-only. An empty Guid leaves the cached contact unchanged, and a
		/// Guid equal to the cached contact's id skips the lookup.
		/// </summary>
		public System.Guid IdContact
		{
			set 
			{		
				if(value != System.Guid.Empty)
					if (hq == null || (hq != null && hq.Id_Contact != value)) 
						hq = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(value) as IBasicHeadQuarters;
			}		
		}

		private void ResponseRedirect(string url)
		{
			string keepWindow = Request.QueryString["KeepWindow"];
			string sessionKeepWindow = Session["KeepWindow"] as string;
			// A non-blank session value overrides the query string, so once set, the choice sticks
			// for the session.
			if(sessionKeepWindow != null && sessionKeepWindow.Trim().Length > 0)
				keepWindow = sessionKeepWindow;

			// Example: a KeepWindow value of " 1 " trims to "1" and redirects in place. A value of
			// "0" with no session value falls through to the script, unless the user's scheme is
			// ToSaveCRMWindow.
			if((keepWindow != null && keepWindow.Length > 0 && keepWindow.Trim() == "1") || PortalSecurity.UserApplicationScheme.Equals((int)UserApplicationSchemeEnum.ToSaveCRMWindow))
			{
				Session["KeepWindow"] = "1";
				Response.Redirect(url);
				return;
			}

			string windowName = ASPNetPortal.Portal.SPRINXCRMMainWindowName;
			// The script opens the url in the named window after 100 ms. It then closes the
			// current window unless that window already carries the name.
			string openMainWindowScript =
			  "\r\n          <script type='text/javascript'>\r\n          " + 
			  "// <![CDATA[\r\n          " +
			  @"<!--
			  function openMainWindow() 
					    {

								var crmMainWindow = window.open( '" + url + "', '" + windowName + @"', 'channelmode=no,directories=no,location=no,menubar=no,resizable=yes,scrollbars=yes,status=yes,titlebar=no,toolbar=yes,top=0,left=0,height=644,width=1018' );
								crmMainWindow.focus();

								if (window.name != '" + windowName + @"')
								{

								var oMe = window.self;
								oMe.opener = window.self;
								oMe.close();
								}
						  }
							setTimeout( 'openMainWindow();', 100 );				      
          // -->
          // ]]>
          </script>
          ";


			Page.RegisterStartupScript("openMainWindow", openMainWindowScript);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Mobile devices are redirected directly, without the keep-window handling.
			if(Request.Browser["IsMobileDevice"] == "true" || Request.Browser.Platform.Equals("WinCE"))
				RedirectToMobileDefaultPage();
			else if(Components.Functions.IsCRMTabVisible)
			{
				HomePage cPage = PortalSecurity.UserHomePage;
				// No home page, or one set to LastContact, means landing on the last contact. Its
				// id is assigned to IdContact first so that hq is loaded for the deleted check.
				if(cPage == null || cPage.URL == "LastContact")
				{
					Guid lastContactId = Ixleria.Torlafen.Contacts.DataLayer.ContactsDB.GetLastContact();
					this.IdContact = lastContactId;
					if(lastContactId == Guid.Empty)
						RedirectToAdvancedSearch();
					else if (hq != null && !hq.IsDeleted)
						ResponseRedirect(Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + lastContactId.ToString() + "&tabId=" + ASPNetPortal.AdminDB.CRMTabID + "&highlightTabId=" + ASPNetPortal.AdminDB.CRMTabID);
					else
						RedirectToAdvancedSearch();
				}
				else
				{
					// Any other home page URL is treated as relative to the site root.
					string destinationPathWithQuery = ASPNetPortal.Functions.GetCurrentFullURL + "/" + cPage.URL;
					ResponseRedirect(destinationPathWithQuery);
				}
			}
			else
				RedirectToCorporatePortalDefaultPage();
		}

		private void RedirectToAdvancedSearch()
		{
			ResponseRedirect(Functions.GetCurrentFullURL + "/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx?ClearControlStateBeforLoad=true&tabid=" + ASPNetPortal.AdminDB.CRMTabID + "&highlightTabId=" + ASPNetPortal.AdminDB.CRMTabID);
		}

		private void RedirectToMobileDefaultPage()
		{
			Response.Redirect(Functions.GetCurrentFullURL + "/PDA/Homepage.aspx");
		}

		private void RedirectToCorporatePortalDefaultPage()
		{
			ResponseRedirect(Functions.GetCurrentFullURL + "/ShowTabs.aspx?tabId=-1");
		}

		protected override void OnPreRender(EventArgs e) 
		{
			base.OnPreRender(e);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
