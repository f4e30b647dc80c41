/*
 * Shows the error page for a failed request. The first inner exception of the server's last error
 * picks a translated caption, description and image, and a button posts a report of the error to a
 * help-desk address. On the first load Page_Load keeps the failed request's context and error in
 * the session, and LastHttpCurrentContext later returns that kept context, so a postback from the
 * report button still sees the original URL, path and exception. The page hands this context to
 * ExceptionDetailControl, whose stack-trace text goes both into the session and into the report.
 * ErrorTranslation supplies the texts from a built-in two-language table chosen by the thread's
 * culture.
 */
namespace Dorledex.ErrorPages
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Threading;
	using ASPNetPortal;
	using System.Net;
	using System.IO;
	using System.Data.SqlClient;
	using Talteria.CRM.Core.Licensing;
	using TALTERIA.CRM.Core.Exceptions.Common;
	using Ixleria.Torlafen.Activities.Entities;
	using System.Collections;

	/// <summary>
	///		Summary description for ErrorPage.
	/// </summary>
	public class ErrorPage : System.Web.UI.Page
	{
		/// <summary>
		/// Page_Load passes this control the kept context, and its StactTrace and MailContent feed
		/// both the session and the report.
		/// </summary>
		protected Dorledex.ErrorPages.ExceptionDetailControl ExceptionDetail;
		protected System.Web.UI.WebControls.LinkButton btnReport;
		/// <summary>
		/// Get SimpleError
		/// </summary>
		public SimpleError SimpleError
		{
			// Builds a new SimpleError on each read: the generic texts and image go in first, then
			// each matching type block below overwrites all three fields.
			get
			{
				SimpleError err = new SimpleError();
				err.Image = "erErr.gif";
				err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_DefaultCaption"));
				// The error-type placeholder gets the full type name of FirstInnerException, or
				// nothing when there is no error, since string.Format writes a null argument as
				// empty; for an InvalidOperationException the line ends in 'Error type:
				// <b>System.InvalidOperationException</b>'.
				err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_DefaultDescription")  + "<br />" + ErrorTranslation.GetTranslation("Exception_ErrorType") + " <b>{0}</b>",FirstInnerException == null ? null : FirstInnerException.GetType().FullName);
						
				// The checks are separate ifs, not else-ifs, so an exception matching several
				// listed types, for instance through inheritance, shows the texts of the last
				// matching block; moving a block changes which texts win. Translated texts pass
				// through string.Format, so they must hold no braces other than placeholders.
				if (FirstInnerException is DefaultEmailTemplateNotCreatedException)
				{				
					err.Image = "erErr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_DefaultEmailTemplateNotCreatedException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_DefaultEmailTemplateNotCreatedException_Description"));
				}

				if (FirstInnerException is BusinessOpportunityNotFoundException)
				{				
					err.Image = "erIusr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_BusinessOpportunityNotFoundException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_BusinessOpportunityNotFoundException_Desctription"));
				}
				

				if (FirstInnerException is CRMConfigException)
				{
					err.Image = "erErr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_CRMConfigException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_CRMConfigException_Description"));
				}
				
				if (FirstInnerException is TALTERIA.CRM.Core.Exceptions.ViewState.ViewStateExpiredException)
				{
					err.Image = "erErr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_ViewStateExpiredException_Caption"));
                    err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_ViewStateExpiredException_Description"));
					// UrlRedirect is filled only in this case and stays empty for every other
					// outcome; it is the portal's full URL with the module path appended.
					err.UrlRedirect = Coral.Components.Functions.GetCurrentFullURL +  "/DesktopModules/Contacts/Dependencies.aspx";
				}
				
				if (FirstInnerException is LicenseContactsExcceding)
				{				
					err.Image = "erErr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseContactsExcceding_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseContactsExcceding_Description"));
				}

                if (FirstInnerException is LicenseSubsystemsExceeding)
                {
                    err.Image = "erIusr.gif";
                    err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseSubsystemsExceeding_Caption"));
                    // The only description with a placeholder: {0} in both table texts becomes the
                    // portal's full URL, giving a link of the form
                    // '<url>/ShowPage.aspx?highlightTabId=2&tabid=2'.
                    err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseSubsystemsExceeding_Description"),Functions.GetCurrentFullURL);
                }

				if (FirstInnerException is LicenseException)
				{				
					err.Image = "erIusr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseException_Description"));
				}

                if (FirstInnerException is SubsystemAccessDeniedException)
                {
                    err.Image = "erIusr.gif";
                    err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_SubsystemAccessDeniedException_Caption"));
                    err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_SubsystemAccessDeniedException_Description"));
                }

                if (FirstInnerException is CrmAccessDeniedException)
                {
                    err.Image = "erIusr.gif";
                    err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_CrmAccessDeniedException_Caption"));
                    err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_CrmAccessDeniedException_Description"));
                }

				if (FirstInnerException is SubsystemNotLicencedException)
				{				
					err.Image = "erIusr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_SubsystemNotLicencedException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_SubsystemNotLicencedException_Description"));
				}

                if (FirstInnerException is LicenseNotFoundException)
                {
                    err.Image = "erIusr.gif";
                    err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseNotFoundException_Caption"));
                    err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_LicenseNotFoundException_Description"));
                }
                
                // Matches only when the SqlException is the last error itself or sits directly
                // under it, because FirstInnerException looks just one level deep; if it is nested
                // deeper, the middle exception's type decides the texts.
                if (FirstInnerException is SqlException)
				{					
					err.Image = "erErr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_SqlException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_SqlException_Description"));
				}

				if (FirstInnerException is ViewDocumentException)
				{					
					err.Image = "erErr.gif";
					err.Caption = string.Format(ErrorTranslation.GetTranslation("Exception_ViewDocumentException_Caption"));
					err.Description = string.Format(ErrorTranslation.GetTranslation("Exception_ViewDocumentException_Description"));
				}

				return err;
			}
		}


        #region module level variables

		/// <summary>
		/// Cache for the Exception property; a page instance serves one request, so it holds the
		/// error for that request only.
		/// </summary>
		System.Exception _Exception = null;

		/// <summary>
		/// get last http context
		/// </summary>
		HttpContext LastHttpCurrentContext
		{
			// Without a session this is always the current request's context. With one, the first
			// read keeps the current context when none is kept yet, and later reads return the
			// kept one, which on a postback from the report button belongs to the failed request
			// rather than the click; the report and detail texts therefore still show the original
			// path and URL.
			get
			{
				HttpContext context = null;
				context = System.Web.HttpContext.Current; ;

				// kept per visitor (in the session, where the request has one), so a report sends the visitor's own error
				if (Context.Session == null || Session["LastCurrentHttpContext"] == null) 
				{
					context = System.Web.HttpContext.Current;
					if (Context.Session != null) Session["LastCurrentHttpContext"] = System.Web.HttpContext.Current;
				}
				else
				{
					// The session holds the failed request's HttpContext object itself, as stored
					// by Page_Load or by the branch above.
					context  = (HttpContext)Session["LastCurrentHttpContext"];
					// the server clears a request's error when the request ends: the kept context takes it back for the postback
					if (context.Error == null && Session["LastCurrentError"] != null)
						context.AddError((Exception)Session["LastCurrentError"]);
				}
					

				return context;
			}
		}

		/// <summary>
		/// return Exception
		/// </summary>
		System.Exception Exception
		{
			get
			{
				// A null result is not cached, so each later read asks again. GetLastError on the
				// returned context reads that context's error, which the getter above restores
				// after the request has ended.
				if (_Exception != null) return _Exception;

				// get last exception
				_Exception = LastHttpCurrentContext.Server.GetLastError();
				
				return _Exception;
			}
		}

		/// <summary>
		/// get first INNER exception, or the error itself when it has none
		/// </summary>
		public System.Exception FirstInnerException 
		{
			get 
			{ 
				// Steps only one level: for an outer exception wrapping a SqlException that wraps
				// an IOException, the result is the SqlException. With no inner exception it
				// returns the error itself, and with no error it returns null.
				return Exception == null || Exception.InnerException == null ? Exception : Exception.InnerException; 
			}
		}
        #endregion

		#region radControl
		/// <summary>
		/// Runs from OnInit, before Load and the postback events fire, so both handlers are
		/// attached in time.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);

		}
		#endregion

		#region events
		/// <summary>
		/// The session entries must be written before LastHttpCurrentContext is read. The detail
		/// control gets its context here because the page's Load runs before its child controls'
		/// Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{    
			// Flush OutputBufferA pro ASP.NET - obsah,který 
			// ASP.NET natvrdo "primejchá" do těla 500.aspx ukazujícího na ErrorPage
            Response.Clear();
 
			// Only a first, non-postback load overwrites the kept context and error, so a postback
			// keeps those of the failed request. Without a session nothing is kept and every read
			// uses the current request.
			if (!IsPostBack && Context.Session != null)
			{
				HttpContext context = null;
				context = System.Web.HttpContext.Current; ;
				Session["LastCurrentHttpContext"] = System.Web.HttpContext.Current;
				Session["LastCurrentError"] = Server.GetLastError();
			}
			
			// Must happen before the control's own Load, which reads its Exception through this
			// context.
			ExceptionDetail.LastHttpCurrentContext  = LastHttpCurrentContext;			
			// Reading MailContent here builds the control's stack-trace text and caches it on the
			// first load.
			if (!IsPostBack && Context.Session != null) Session["ErrorMailContent"] = ExceptionDetail.MailContent; // read by SendNotification.aspx
		}

		private void btnReport_Click(object sender, System.EventArgs e)
		{
			#region senduSupportMailForm stuff - zdrojak portalCss
			
			// Default report address, replaced by the HelpDeskErrorReportingURL app setting; any
			// exception from that lookup keeps this default.
			string helpDeskErrorReportingUrl = "http://tracking.vendor.example/external/crm/";
			try
			{
				helpDeskErrorReportingUrl = Functions.GetStringFromAppSettings("HelpDeskErrorReportingURL");
			}
			catch{}
			
			// Path, URL and referrer come from the kept context, so on the postback they describe
			// the failed request, not the report click; a missing referrer gives an empty string.
			string physical_path = LastHttpCurrentContext.Request.PhysicalPath;
			string raw_url = LastHttpCurrentContext.Request.Url.ToString();
			string raw_url_referer = string.Empty;
			
			if (LastHttpCurrentContext.Request.UrlReferrer != null)
				raw_url_referer = LastHttpCurrentContext.Request.UrlReferrer.ToString();
			
			// The description is an HTML fragment joined with <br/> and URL-encoded as a whole, so
			// it travels as one form field.
			string messageBody = Server.UrlEncode(String.Format("File: {0}<br/>URL: {1}<br/>Previous URL: {2}<br/>Stack Trace:<br/>{3}",physical_path,raw_url,raw_url_referer,ExceptionDetail.StactTrace));
			string version = Server.UrlEncode(License.ApplicationVersionFull);
			string culture = Server.UrlEncode(Thread.CurrentThread.CurrentUICulture.Name);
			string customer = Server.UrlEncode(License.CurrentLicence.Customer);
			string expireDate = Server.UrlEncode(License.CurrentLicence.ExpireDate.ToShortDateString());
			string maintenanceDate = string.Empty;
			
			// DateTime.MinValue marks a licence without a maintenance date, and MDate is then sent
			// empty.
			if (License.CurrentLicence.MaintenanceDate != DateTime.MinValue)
				maintenanceDate = Server.UrlEncode(License.CurrentLicence.MaintenanceDate.ToShortDateString());

			string userName = Server.UrlEncode(Context.User.Identity.Name);
			// Gives a body such as
			// 'submit=Submit&Description=...&UILang=cs-CZ&...&MDate=&UName=...' when no
			// maintenance date is set.
			string requestBody = String.Format("submit=Submit&Description={0}&Version={1}&UILang={2}&CName={3}&LDate={4}&MDate={5}&UName={6}",messageBody,version,culture,customer,expireDate,maintenanceDate,userName);
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(helpDeskErrorReportingUrl);
			webRequest.Method = "POST";
			// Every value is URL-encoded, so the body is plain ASCII and its character count
			// equals the bytes the UTF-8 writer sends; anything added here must stay encoded ASCII
			// to keep this length right.
			webRequest.ContentLength = requestBody.Length;
			webRequest.ContentType = "application/x-www-form-urlencoded";


			StreamWriter postStream =null;

			try
			{
				// The body must be written and flushed before GetResponse sends the request.
				// GetResponse raises a WebException for an error status, so a failed post of any
				// kind ends in the catch and shows the error alert.
				postStream = new StreamWriter(webRequest.GetRequestStream());
				postStream.Write(requestBody);
				postStream.Flush();
				HttpWebResponse webResponse = (HttpWebResponse) webRequest.GetResponse();
				using (StreamReader responseStream = new StreamReader(webResponse.GetResponseStream()))
				{
					// The response text is read to its end and discarded; only whether the steps
					// above threw decides which alert is shown.
					string sresponseBody = responseStream.ReadToEnd();
				}
				this.Page.RegisterStartupScript("","<script>alert('" + ErrorTranslation.GetTranslation("SendNotification_Thanks") + "')</script>");
			}
			catch (Exception)
			{
				this.Page.RegisterStartupScript("","<script>alert('" + ErrorTranslation.GetTranslation("SendNotification_Error")  + "')</script>");
			}
			finally
			{
				// Closing the writer also closes the request stream; the null check covers a
				// failure in GetRequestStream before the writer exists.
				if (postStream != null) 
					postStream.Close();
			}
			
			#endregion
		}
		#endregion

		/// <summary>
		/// Sets the button caption on every request, after the click handler has run, in the
		/// language of the current thread's culture.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			btnReport.Text = ErrorTranslation.GetTranslation("SendErrorInfo");
			base.OnPreRender (e);
		}

		#region properties
		/// <summary>
		/// This and the next properties start from a local default and replace it with the portal
		/// or licence value; any exception from that lookup keeps the default.
		/// </summary>
		protected string GetCurrentFullURL
		{
			get
			{
				string s_result = Request.ApplicationPath;
				try
				{
					s_result = ASPNetPortal.Functions.GetCurrentFullURL;
				}
				catch{}
				
				return s_result;
			}
		}
		
		/// <summary>
		/// Built on GetCurrentFullURL, so with both lookups failing and an application path of /crm
		/// the result is /crm/images/portalcss.
		/// </summary>
		protected string GetCurrentImagesFolder
		{
			get
			{
				string s_result = GetCurrentFullURL + "/images/portalcss";
				try
				{
					s_result = ASPNetPortal.Functions.GetCurrentImagesFolder;
				}
				catch{}
				return s_result;
			}
		}

		protected string GetHtmlCssLinkTag
		{
			get
			{
				string s_result = string.Format( "<LINK rel=\"stylesheet\" href=\"{0}/Style/PortalCss.css\" type=\"text/css\">",GetCurrentFullURL);
				try
				{
					s_result = ASPNetPortal.Functions.GetHtmlCssLinkTag;
				}
				catch{}
				return s_result;
			}
		}

		/// <summary>
		/// Chains the fallbacks above: with every lookup failing and application path /crm this
		/// returns /crm/images/portalcss/logoCRM.gif.
		/// </summary>
		protected string GetLogoPath
		{
			get
			{
				string s_result = GetCurrentImagesFolder + "/logoCRM.gif";
				try
				{
					s_result = License.CurrentLicence.LogoPath;
				}
				catch{}
				return s_result;
			}
		}

		/// <summary>
		/// There is no fallback text, so a failed licence lookup gives an empty name.
		/// </summary>
		protected string GetApplicationFullName
		{
			get
			{
				string s_result = string.Empty;
				try
				{
					s_result = License.CurrentLicence.ApplicationFullName;
				}
				catch{}
				return s_result;
			}
		}


		#endregion
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before Load
		/// fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
				
		#endregion
	}

	#region Object SimpleError
	/// <summary>
	/// SimpleError
	/// </summary>
	public class SimpleError
	{
		/// <summary>
		/// Caption
		/// </summary>
		public string Caption = string.Empty;
		/// <summary>
		/// Description
		/// </summary>
		public string Description = string.Empty;
		/// <summary>
		/// Image
		/// </summary>
		public string Image = string.Empty;
		/// <summary>
		/// UrlRedirect
		/// </summary>
		public string UrlRedirect = string.Empty;
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public SimpleError(){}
		#endregion
	}
	#endregion

	#region Translations
	/// <summary>
	/// ErrorTranslation class
	/// </summary>
	public class ErrorTranslation 
	{
		
		/// <summary>
		/// Each row holds the key at index 0, the English text at 1 and the Czech text at 2.
		/// LoadTranslations reads all three positions and adds each key to a Hashtable, so every
		/// row needs three entries and every key must be unique.
		/// </summary>
		string[][] translationsArray = new string[][]{

			new string[] {"PageTitle","Application error","Problém systému"},
			new string[] {"Text1","Try again later please. We are sorry for the inconvenience.","Opakujte akci později prosím. V případě, že tento stav stále trvá, kontaktujte správce aplikace. <br/> Omlouváme se za způsobené nepříjemnosti."},
			new string[] {"Text2","Internet connection is required to report the problem online.","K odeslání informace je vyžadováno internetové připojení."},
			new string[] {"Details","Details","Podrobnosti"},
			
			new string[] {"Exception_DefaultCaption","An unexpected error occurred.","V aplikaci nastala chyba"},
			new string[] {"Exception_DefaultDescription","An unexpected error occurred during your request.","Při zpracování požadavku došlo v aplikaci k neočekávané chybě."},
			new string[] {"Exception_ErrorType","Error type:","Typ chyby:"},

			new string[] {"Exception_DefaultEmailTemplateNotCreatedException_Caption","Default e-mail template not found","Defaultní šablona pro e-mail nenalezena"},
			new string[] {"Exception_DefaultEmailTemplateNotCreatedException_Description","Default e-mail template (~/uploads/EmailTemplates/EmailTemplate_default.oft) was not found.","Nebyla nalezena defaultní šablona pro e-mail (~/uploads/EmailTemplates/EmailTemplate_default.oft)."},
			new string[] {"Exception_BusinessOpportunityNotFoundException_Caption","Opportunity not found","Obchodní případ nenalezen"},
			new string[] {"Exception_BusinessOpportunityNotFoundException_Desctription","Opportunity not found or you do not have sufficient permissions.","Obchodní případ nebyl nenalezen nebo k němu nemáte přístup."},
			new string[] {"Exception_CRMConfigException_Caption","Configuration error","Chyba v nastavení aplikace"},
			new string[] {"Exception_CRMConfigException_Description","There is a configuration error.","Aplikace není správně nastavena. Kontaktujte prosím správce aplikace."},
			new string[] {"Exception_ViewStateExpiredException_Caption","Session terminated","Relace byla ukončena"},
			new string[] {"Exception_ViewStateExpiredException_Description","Your session has been terminated due to inactivity. The session will be recreated in a couple of seconds.","Vaše relace se serverem byla a kvůli delší době nečinnosti ukončena. Během 3 sekund bude relace obnovena."},
			new string[] {"Exception_LicenseContactsExcceding_Caption","Maximum number of contacts has been exceeded.","Byl překročen maximální počet kontaktů"},
			new string[] {"Exception_LicenseContactsExcceding_Description","This installation of Talteria CRM Start is not registered. Unregistered installations are limited to 100 contacts. You can register to remove this restriction. Registration is free and you can find the registration link on the main page under My tasks section.","Tato verze aplikace Talteria CRM Start nebyla dosud registrována. Neregistrovaná verze je omezena na počet záznamů v datových souborech a to maximálně na 100 kontaktů. Pokud chcete vytvořit více kontaktů, proveďte registraci aplikace. Registrace aplikace je zdarma a lze ji provést pomocí odkazu Registrovat, který je na úvodní stránce pod seznamem úkolů nebo přímo kliknutím <a target=\"_blank\" href=\"http://www.vendor.example/crms3start\">zde</a>."},

            new string[] {"Exception_LicenseSubsystemsExceeding_Description","There are not enough licenses for all users. You can add more licenses <a href='{0}/ShowPage.aspx?highlightTabId=2&tabid=2'>here</a>.","Pro přístup k aplikaci není instalována licence pro dostatečný počet uživatelů. Administrovat uživatele můžete <a href='{0}/ShowPage.aspx?highlightTabId=2&tabid=2'>zde</a>."},
            new string[] {"Exception_LicenseSubsystemsExceeding_Caption","Access denied - Invalid number of licensed users","Přístup odmítnut - Nedostatečný počet licencí"},

			new string[] {"Exception_LicenseException_Caption","Access denied - Invalid license","Přístup odmítnut - Neplatná licence"},
			new string[] {"Exception_LicenseException_Description","There is no valid license installed. Check your license expiration date and the number of licensed and active users.","Pro přístup k aplikaci není instalována platná licence. Ověřte si prosím, zda vaší licenci nevypršela platnost a zda je instalována licence pro dostatečný počet uživatelů."},
			
			new string[] {"Exception_SubsystemAccessDeniedException_Caption","Access denied - Invalid user","Přístup odmítnut - Neplatný uživatel"},
			new string[] {"Exception_SubsystemAccessDeniedException_Description","You do not have access to this CRM module.","Nemáte přístup k tomuto podsystému. Kontaktujte prosím správce aplikace."},
            new string[] {"Exception_CrmAccessDeniedException_Caption","Access denied - Invalid user","Přístup odmítnut - Neplatný uživatel"},
            new string[] {"Exception_CrmAccessDeniedException_Description","You do not have an access to the CRM system.","Nemáte přístup k CRM. Kontaktujte prosím správce aplikace."},
            new string[] {"Exception_SubsystemNotLicencedException_Caption","Access denied - Invalid license","Přístup odmítnut - Neplatná licence"},
			new string[] {"Exception_SubsystemNotLicencedException_Description","You do not have a license to access this module.","Nemáte licenci pro přístup k tomuto podsystému."},

			new string[] {"Exception_LicenseNotFoundException_Caption","Access denied - Invalid license","Přístup odmítnut - Neplatná licence"},
			new string[] {"Exception_LicenseNotFoundException_Description","There is no valid license installed. Check your license expiration date and the number of licensed and active users.","Pro přístup k aplikaci není instalována platná licence. Ověřte si prosím, zda vaší licenci nevypršela platnost a zda je instalována licence pro dostatečný počet uživatelů."},

			new string[] {"Exception_SqlException_Caption","Database error","Chyba databáze"},
			new string[] {"Exception_SqlException_Description","An unexpected error occurred while accessing the database.","Při přístupu k datům v databázi došlo k neočekávané chybě."},

			new string[] {"Exception_ViewDocumentException_Caption","Can not display the document.","Dokument nelze zobrazit"},
			new string[] {"Exception_ViewDocumentException_Description","An unexpected error occurred while accessing the document.","Při přístupu k dokumentu došlo k neočekávané chybě."},
			
			new string[] {"SendNotification_Thanks","Thank you.","Děkujeme za odeslání informací."},
			new string[] {"SendNotification_Error","An error has occured.","Při odesílání informací došlo k chybě."},
			
			new string[] {"SendErrorInfo","Report this error online","Odeslat informace o chybě výrobci"},
			new string[] {"ErrorPage_UserName","User:","Uživatel:"},
			new string[] {"ErrorPage_PCName","Computer name:","Jméno počítače:"},
			new string[] {"ErrorPage_File","File:","Soubor:"},
			new string[] {"ErrorPage_URLAddress","URL:","Url adresa:"},
			new string[] {"ErrorPage_URLAddressBefore","Previous URL:","Předchozí url adresa:"},
			
		};
		#region Properties
		/// <summary>
		/// Filled on the first read of Translations and kept for the life of the instance.
		/// </summary>
		private Hashtable m_Translations;
		/// <summary>
		/// Vraci hashtable s prekladovymi texty pro aktualni jazyk
		/// </summary>
		public Hashtable Translations 
		{
			get 
			{
				if (m_Translations == null)
				{
					m_Translations = LoadTranslations();
				}
				return m_Translations;
			}
		}
		#endregion
		private Hashtable LoadTranslations()
		{
			Hashtable translations = new Hashtable();

			// The language is fixed when the table is loaded, from the thread's culture rather
			// than its UI culture.
			int lcid = Thread.CurrentThread.CurrentCulture.LCID;

			string[] SingleTranslation;

			foreach (object translation in translationsArray)
			{
				SingleTranslation = translation as string [];
				// LCID 1029 selects index 2 and any other LCID selects index 1: for key 'Details'
				// the result is 'Podrobnosti' or 'Details'.
				string translationString = lcid ==1029?SingleTranslation[2]:SingleTranslation[1];
				// Hashtable.Add throws on a duplicate key, so a repeated row would make every
				// lookup fail.
				translations.Add(SingleTranslation[0],translationString);
			}
	
			return translations;
		}

	
		/// <summary>
		/// Vraci prekladovy text pro zadany klic
		/// </summary>
		public static string GetTranslation(string key)
		{
			// Each call builds and loads a new table, so the Translations cache serves only the
			// two reads in this method.
			ErrorTranslation m_ErrorTranslation = new ErrorTranslation(); // in the current visitor's language, not cached for all
			string result = string.Empty;
			// An unknown key yields an empty string rather than null, so keys must match the table
			// exactly, including spelling.
			if (m_ErrorTranslation.Translations [key] != null) result = m_ErrorTranslation.Translations [key] as string;
			return result;
		}
	}
	#endregion
}
