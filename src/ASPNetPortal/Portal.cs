/*
 * Serves as the base page for the portal. Its constructor sends browsers that fail the up-level
 * check to an error page. During the page lifecycle it registers client scripts (title setter,
 * postback rewrite, first-field focus, to-do and welcome windows) and enforces licence seat
 * counts. It can also keep view state on the server, keyed by a GUID that travels in a hidden
 * field. One lazily created PortalBase is shared by the whole app domain; on first use its License
 * is copied to License.CurrentLicence. Static helpers build redirect URLs that carry the current
 * mid, tabid and highlightTabId forward, and map page types to .aspx paths.
 */
namespace ASPNetPortal {
	using System;
	using System.Collections;
	using System.Configuration;
	using System.Web;
	using System.Web.UI;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using System.IO;
	
	using Dorledex;
	using Ixleria.Core;
	using Ixleria.Core.Web;
	using Talteria.CRM.Core.Licensing;

	using TALTERIA.CRM.Core.Exceptions.ViewState;

	/// <summary>
	/// Base page of the portal: browser check, client scripts, licence checks,
	/// server-side view state and redirect helpers.
	/// </summary>
	public partial class Portal : System.Web.UI.Page
	{
		/// <summary>
		/// Query-string parameter name; any non-empty value skips the browser check for that
		/// request.
		/// </summary>
		public const string DoNotCheckBrowserForCurrentURLParamName = "DoNotCheckBrowserForCurrentURL";
		/// <summary>
		/// Hidden form field that carries the GUID identifying server-side view state between a
		/// save and the next postback.
		/// </summary>
		public const string VIEW_STATE_FIELD_NAME = "__VIEWSTATE__";

        public ASPNetPortal.Components._ _ = new ASPNetPortal.Components._();
		/// <summary>
		/// Base class constructor checks support for up-level browsers.
		/// </summary>
		public Portal() {
			
			// Runs in the constructor, before any lifecycle event, so HttpContext.Current must
			// already hold the request; a redirect here ends the response before the page is
			// processed.
			CheckSupportedBrower();

		}
		#region UTE - Do not use .Controls[] (for .Controls[] use ControlsEx[])
		/// <summary>
		/// Workaround for FindControl(cn.Replace('$',':')) failed. 
		/// Basically it works if control is named "ctrlName$Something"
		/// then use Portal.FindControl("ctrlName:Something");
		/// </summary>
		/// <param name="cn"></param>
		/// <returns></returns>
		public override System.Web.UI.Control FindControl(string cn)
		{
			// Lookup order: the normal lookup, then the same id with every '$' replaced by ':',
			// then Functions.GetControlFromPageById.
			System.Web.UI.Control foundControl = null;
			// An HttpException from either base lookup is swallowed, so the helper lookup below is
			// still tried.
			try
			{
				foundControl = base.FindControl(cn);
				if (foundControl == null)
					foundControl = base.FindControl (cn.Replace('$', ':'));
			}
			catch (System.Web.HttpException)
			{
				// ignore this - it occurs if there suddenly is 2 controls with the same name in the page
			}

			if(foundControl == null)
				foundControl = Functions.GetControlFromPageById(cn, this);

			return foundControl;
		}

		public override void Dispose()
		{
			base.Dispose();
		}


		#endregion

		/// <summary>
		/// Id returned by the server view-state manager on the last save in this page instance;
		/// null until then, and passed back to GetViewStateSvrMgr on the next save.
		/// </summary>
		private string viewStateID = null;
		/// <summary>
		/// Created lazily by whichever of LoadViewState or SaveViewState runs first.
		/// </summary>
		private LosFormatter _formatter = null;

		public static Portal Current
		{
			get
			{
				// Yields null when the handler serving the current request is not a Portal.
				return HttpContext.Current.Handler as Portal;
			}
		}


		/// <summary>
		/// Redirects only when all four hold: the check is enabled, the device is not mobile, the
		/// bypass parameter is empty and the browser is not up-level. A setting that is absent or
		/// not convertible to bool leaves the check on.
		/// </summary>
		internal static void CheckSupportedBrower()
		{
			bool CheckUpLevelBrowser = true;
			
			// check current up level mode setting
			string AppSetting = Core.ExtendedConfigurationSettings.AppSettings["CheckUpLevelBrowser"];
			// check the mobile mode setting
			bool IsMobileMode = false;
			// Mobile flag from the browser capabilities; a value that is not a bool string leaves
			// IsMobileMode false.
			string AppSettingMobile = HttpContext.Current.Request.Browser["IsMobileDevice"];
			string AppSettingPageIsUpLevel = HttpContext.Current.Request.QueryString[DoNotCheckBrowserForCurrentURLParamName];

			if (Functions.IsConvertibleToBool(AppSettingMobile))
				IsMobileMode = Convert.ToBoolean(AppSettingMobile);

			if (Functions.IsConvertibleToBool(AppSetting))
				CheckUpLevelBrowser = Convert.ToBoolean(AppSetting);

			if (CheckUpLevelBrowser && !IsMobileMode && Functions.IsEmptyString(AppSettingPageIsUpLevel) && !IsUpLevelBrowser)
				HttpContext.Current.Response.Redirect("~/ErrorPages/NotSupportedBrowser.aspx");

		}

		/// <summary>
		/// A configured name that is missing or empty falls back to the default. The session id is
		/// appended so each session gets its own window name, e.g. "SPRINXCRMMainWindow_abc".
		/// </summary>
		public static string SPRINXCRMMainWindowName {
			get
			{
				string MainWindow = ConfigurationSettings.AppSettings["SPRINXCRMMainWindow"];
				string SessionID = HttpContext.Current.Session.SessionID;
					
				if ( MainWindow == null || MainWindow.Length == 0 )
					MainWindow = "SPRINXCRMMainWindow";
				
				return MainWindow + "_" + SessionID;
			}
		}

		/// <summary>
		/// Shared by every request and every Portal instance in the app domain; both accessors
		/// guard it with the same lock.
		/// </summary>
		static PortalBase portalbase = null;

		/// <summary>
		/// The colour fields are read once by the static constructor; assigning them later does not
		/// rebuild ArrayStyles.
		/// </summary>
		public static string contactsColor = "#FFF5E1";
		public static string activitiesColor = "#FFF5E1";
		public static string companyColor = "#FFF5E1";
		public static string busOpportunitiesColor = "#FFF5E1";
		public static string reportsColor = "#FFF5E1";
		public static string winXPDesktopColor = "#FFFFFF";
		public static string campaignColor = "#FFF5E1";

		/// <summary>
		/// Seven style blocks in this order: contacts, activities, company, business opportunities,
		/// reports, desktop, campaign.
		/// </summary>
		public static string[] ArrayStyles;

        /// <summary>
        /// Instance view of the same static field as portalBaseStatic. The first caller of either
        /// creates the PortalBase and publishes its License inside the lock, so later callers see
        /// both set.
        /// </summary>
        public PortalBase portalBase
        {
            get
            {
                // Locking on the Type object makes this accessor and portalBaseStatic exclusive
                // with each other.
                lock (typeof(PortalBase))
                {
                    if (portalbase == null)
                    {
                        portalbase = new PortalBase();
                            License.CurrentLicence = portalbase.License;
                    }
                    return portalbase;
                }
            }
        }

        public static PortalBase portalBaseStatic {
            get {
                lock ( typeof(PortalBase) ) {
                    if ( portalbase == null ) {
                        portalbase = new PortalBase();
                            License.CurrentLicence = portalbase.License;
                    }
                    return portalbase;
                }
            }
        }

        /// <summary>
        /// Clears without taking the lock and leaves License.CurrentLicence as it was; the next
        /// accessor call builds a new PortalBase and publishes its licence again.
        /// </summary>
        public static void ClearPortalBase()
        {
            portalbase = null;
        }

		#region | Web Controls |
		#endregion

		#region | Static Page Methods |

		#region { Page settings }

		protected virtual DateTime Expires {
			// Recomputed on every read, so each caller gets 30 seconds from its own moment.
			get { return DateTime.Now.AddSeconds(30); }
		}

		protected static bool cachePages
		{
			// Fixed at false; derived pages cannot override a static property.
			get { return false; }
		}


		protected override void OnLoad(EventArgs e) {

			// Only the first GET with a Referer header stores it; the setter writes it into view
			// state, so postbacks can still return to the page that opened this one.
			if(!IsPostBack && Request.UrlReferrer != null)
				_GoBackUri = Request.UrlReferrer;

			// At window load this replaces __doPostBack with a function that turns every '$' in
			// the event target into ':' and submits through an injected hidden submit button.
			// Braces are doubled because the text passes through string.Format.
			string script = @"
        <script type='text/javascript'>
        // <![CDATA[
        <!--
        var originalPostBackFunction;

        function PortalWindowOnLoad()
        {{
          // checking __doPostBack function existence
          if(typeof(__doPostBack) == 'function')
          {{
            // stores original postback function
            originalPostBackFunction = __doPostBack;
            // overrides __doPostBack function with custom postback function
            __doPostBack = __doCustomPostBack;
          }}
        }}

        function __doCustomPostBack(eventTarget, eventArgument)
        {{
          // custom functionality
          //__submitCustomFunctionality();
          // Variable contains stored __doPostBack function object, so following
          // line calls original postback function.
          //originalPostBackFunction(eventTarget, eventArgument);
					var theform;
					theform = document.forms[0];
					theform.__EVENTTARGET.value = eventTarget.split(""$"").join("":"");
					theform.__EVENTARGUMENT.value = eventArgument;
						      
          var oSubmit = document.createElement('<INPUT type=submit style=display:none name=doCustomPostBackSubmitButton id=doCustomPostBackSubmitButton>');
          theform.appendChild(oSubmit);
          oSubmit.click();
        }}

        function __submitCustomFunctionality()
        {{                    
          if((typeof(Page_IsValid) != 'undefined' && Page_IsValid) || (typeof(Page_IsValid) == 'undefined'))
          {{            
            /*var oDIV = document.createElement('<div>');            
            oDIV.style.position = 'absolute';
            oDIV.style.left = eval('document.body.clientWidth/2 - oDIV.offsetWidth/2');
            oDIV.style.top = eval('document.body.clientHeight/2 - oDIV.offsetHeight/2');
            oDIV.style.zIndex = 1000;
            oDIV.style.border = '2px solid black';                                                                                    
            oDIV.innerHTML = '<TABLE cellspacing=""0"" cellpadding=""3"" style=""background: #FFFFFF;""><TR><td align=""center"" valign=""middle"" colspan=""3""><img src=""{0}/gears_an.gif""></td></TR><TR><td>&nbsp;&nbsp;</td><td align=""center"" valign=""middle""><b>Počkejte, prosím...</b>&nbsp;&nbsp;<br /></td><td>&nbsp;&nbsp;</td></TR></TABLE>';            
            window.document.body.insertAdjacentElement('afterBegin', oDIV);
            document.body.style.cursor = 'wait';*/

            /*
            document.body.style.cursor = 'wait';
            var oGearsPopup = window.createPopup();
            oGearsPopup.document.body.style.border = '2px solid black';
            oGearsPopup.document.body.innerHTML = '<TABLE cellspacing=""0"" cellpadding=""3"" style=""background: #FFFFFF;font-family: tahoma;font-size: 11px;"" align=""center"" width=""100%""><TR valign=""middle""><td align=""center"" valign=""middle"" colspan=""3""><img src=""{0}/gears_an.gif""></td></TR><TR><td>&nbsp;&nbsp;</td><td align=""center"" valign=""middle""><b>Počkejte, prosím...</b>&nbsp;&nbsp;<br /></td><td>&nbsp;&nbsp;</td></TR></TABLE>';
            var iXCoordinate = eval('document.body.clientWidth/2');
            var iYCoordinate = eval('document.body.clientHeight/2');           
            oGearsPopup.show(iXCoordinate, iYCoordinate, 300, 300);                                                                          
            */
          }}
        }}
         
        window.attachEvent('onload', PortalWindowOnLoad);
        var currentForm = document.forms[0];
        if(currentForm)
        {{
          currentForm.attachEvent('onsubmit', __submitCustomFunctionality);
        }}
      // ]]>
      // -->
      </script>
      ";
			// Each {0} becomes the images folder, and each {{ or }} a single brace.
			script = string.Format(script, Functions.GetCurrentImagesFolder);
			this.Page.RegisterStartupScript("PortalSubmit", script);
		
			// Called after registration, so Load handlers in derived pages run with the script
			// already registered.
			base.OnLoad (e);
		}


		protected virtual bool ShowTabs() {
			return true;
		}


		/// <summary>
		/// At load, the script focuses the text or file input with the lowest tabIndex that is not
		/// -1. It searches inputs inside GeneralContent first, then all form elements. The start
		/// value 1000 admits only tabIndex below 1000, and strict comparison keeps the first of
		/// equal ones (tabIndex 5, 0, 0 picks the first 0).
		/// </summary>
		private void registerFocusFunction()
		{
			string script2 = 
			@"
			      <script type='text/javascript'>
            // <![CDATA[
            <!--
						window.attachEvent('onload',findForFocus);
						function findForFocus()
						{{                            
              var bElementFound = false;
              var oElementsCollection;
              var oCRMContent = document.getElementById('GeneralContent');

              if(oCRMContent != null && oCRMContent.all != null && oCRMContent.all.length > 0)
              {{
                if(oCRMContent.all.tags('INPUT') != null && oCRMContent.all.tags('INPUT').length > 0)
                {{
                  oElementsCollection = oCRMContent.all.tags('INPUT');                  
                  bElementFound = IterateElements(oElementsCollection);
                }}
              }}						

              if(!bElementFound)
              {{
                oElementsCollection = document.forms[0].elements;
                IterateElements(oElementsCollection);
              }}                                                        						  						
					  }}

            function IterateElements(oElementsCollection)
            {{
              var lowest=1000;
						  var el=null;
						  var result=null;

						  for(var i = 0; i < oElementsCollection.length; i++)
						  {{			
							  el = oElementsCollection[i];

							  try
							  {{			
								  if(el.getAttribute('type') != null && (el.getAttribute('type') == 'text' || el.getAttribute('type') == 'file'))
									  if(lowest > el.tabIndex && el.tabIndex != -1)
									  {{
                      //debugger
										  lowest = el.tabIndex;
										  result = el;
									  }}
							  }}
							  catch(e){{}}
						  }}

						  if(result)
						  {{
							  try
							  {{		              	
							    result.focus();
                  return true;
							  }}
							  catch(e)
                {{
                  return false;
                }}
						  }}

              return false;
            }}
				// ]]>
        // -->
        </script>";

			// The key guard keeps the block to a single registration per page.
			if (!this.Page.IsClientScriptBlockRegistered("findFocus"))
				this.Page.RegisterClientScriptBlock("findFocus", script2);			
		}

		protected override void OnInit(EventArgs e)
		{

			// The string passes through string.Format with no placeholders, so the doubled braces
			// become single braces.
			string SetTitleFunc = 
					@"
        <SCRIPT language=""javascript"">
          function SetTitle(title)
          {{
            document.title = title;
          }}
        </SCRIPT>
        ";	
			
			RegisterClientScriptBlock("SetTitle", string.Format(SetTitleFunc,""));

			base.OnInit (e);
		}

		/// <summary>
		/// Order: tooltip include, to-do window function and optional auto-open, admin welcome
		/// window, start-licence age check, focus script, seat check, then the postback reference.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{

			string DHTMLFile = @"<script type=""text/javascript"" src=""" + Functions.GetCurrentFullURL + "/ClientScripts/DHTMLToolTip.js\"></script>";

			if(!this.Page.IsClientScriptBlockRegistered("DHTMLToolTip"))
				this.Page.RegisterClientScriptBlock("DHTMLToolTip", DHTMLFile);
		

			// Defines showtodoWindow, which opens the to-do list in a fixed-size window; the call
			// below only schedules it.
			string todoWindow = 
			@"
          <script type='text/javascript'>
          // <![CDATA[
          <!--
				      function showtodoWindow() 
					    {
								var todoWindow = window.open( '" + Functions.GetCurrentFullURL + @"/DesktopModules/Activities/ShowToDoList.aspx', '', 'channelmode=no,directories=no,location=no,menubar=no,resizable=yes,scrollbars=yes,status=no,titlebar=no,toolbar=no,top=0,left=700,height=700,width=225' );
								todoWindow.focus();
						  }
          // -->
          // ]]>
          </script>
          ";

			this.Page.RegisterStartupScript("todoWindowFunc", todoWindow);

			string bShowToDolListOnStart = ConfigurationSettings.AppSettings["OpenToDoListOnStart"];

			if (Session["ToDoList"] == null && bShowToDolListOnStart != null && bShowToDolListOnStart.Length > 0 && bShowToDolListOnStart.Trim() == "1")
			{
				string show = 
					@"
          <script type='text/javascript'>
          // <![CDATA[
          <!--
							setTimeout( 'showtodoWindow();', 100);				      
          // -->
          // ]]>
          </script>
          ";

			this.Page.RegisterStartupScript("todoWindowShow", show);
			}

			// Set when a welcome window is registered; it then suppresses the focus script below.
			bool bSkipRedirect = false;
			// Welcome window
			if (PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admin))
			{
				// Session["UserWelcomed"] is not set in this branch, so an admin gets the window
				// on each render while the key stays null.
				if (Session["UserWelcomed"] == null )
				{
					string welcomeWindow = 
					@"
          <script type='text/javascript'>
          // <![CDATA[
          <!--
              var welcomeWindow = window.open( '" + Functions.GetCurrentFullURL + @"/DesktopModules/Contacts/ShowJubilee.aspx', '', 'channelmode=no,directories=no,location=no,menubar=no,resizable=yes,scrollbars=yes,status=no,titlebar=no,toolbar=no,top=0,left=0,height=300,width=600' );
              welcomeWindow.focus();
          // -->
          // ]]>
          </script>
          ";

				this.Page.RegisterStartupScript("WelcomeWindow", welcomeWindow);

				bSkipRedirect = true;
				}
			}
			// For start licences the age of the last created user decides. Over 90 days redirects
			// the response to RegistrationURL. Over 14 days, while unwelcomed, opens that URL once
			// per session. Example: 20 days old opens the window; 100 days redirects.
			if(Talteria.CRM.Core.Licensing.License.CurrentLicence != null && Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3Start)
			{
				Talteria.CRM.Core.Entities.User lastCreatedUser = Talteria.CRM.Core.Services.UserServices.GetLastCreatedUser();
				// A null creation date skips both the redirect and the window.
				if (!lastCreatedUser.CreatedDate.IsNull)
				{
					string url = Functions.GetStringFromAppSettings("RegistrationURL", false);

					if (lastCreatedUser.CreatedDate.GetDateTime.AddDays(90) < DateTime.Now)
					{
						// Discards output buffered so far before redirecting.
						Response.Clear();
						Response.Redirect(url);
						Response.Flush();
						Response.End();
					}
					else if (lastCreatedUser.CreatedDate.GetDateTime.AddDays(14) < DateTime.Now && Session["UserWelcomed"] == null)
					{
						// Set before registering, so later requests in this session skip this
						// window and the admin welcome window.
						Session["UserWelcomed"] = "True";
						
						string welcomeWindow = 
						@"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    var welcomeWindow = window.open( '" + url + @"', '', '' );
                    welcomeWindow.focus();
                // -->
                // ]]>
                </script>
                ";

						// Shares the key WelcomeWindow with the admin script; a page keeps only
						// the first script registered under a key.
						this.Page.RegisterStartupScript("WelcomeWindow", welcomeWindow);

						bSkipRedirect = true;
					}
				}
			}

			Talteria.CRM.Core.Entities.User user;
    			
			if(Talteria.CRM.Core.Licensing.License.CurrentLicence != null && Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3Start)
				user = Talteria.CRM.Core.Services.UserServices.GetLastCreatedUser();
			

			// The session flag suppresses the focus script for one render only; it is removed
			// below whether or not it was used.
			if (!bSkipRedirect && Session["NoRegisterFocusFunction"] == null)
				registerFocusFunction();	
			
			if (Session["NoRegisterFocusFunction"] != null)
				Session.Remove("NoRegisterFocusFunction");		

            // Maps lower-cased subsystem id to the number of users assigned to it.
            Hashtable CRMsubsystems = Talteria.CRM.Core.DataLayer.Security.GetNumberUsedSubsystems();
            // Subsystem ids are lower-cased to match the keys of the used-count table; subsystems
            // missing from it count as 0 users.
            // The key-entry page is shown without a valid licence (the seats need one); every other page builds portalBase here.
            foreach (Subsystem s in (this is Dorledex.AddLicense ? new Subsystem[0] : portalBase.License.AllowedSubSystems))
            {
                int nUsedNumber = 0;
                if (s == null) {
                    continue;
                }
                if (CRMsubsystems.ContainsKey(s.Id.ToLower()))
                    nUsedNumber = int.Parse(CRMsubsystems[s.Id.ToLower()].ToString());
                // A subsystem fails only when strictly over its seats: NamedUsers 5 with 6 used
                // throws, with 5 used passes. Pages deriving from AdminWebPage are never stopped.
                if (nUsedNumber > s.NamedUsers && !((this.Page) is ASPNetPortal.Admin.AdminWebPage))
                {
                    string fileName = System.IO.Path.GetFileName(this.Request.PhysicalPath).ToLower();
                    // The exemption needs both the admin tab id and one of the two tab-rendering
                    // pages; any other combination throws.
                    if (this.Request.QueryString["tabid"] != Talteria.CRM.Core.DataLayer.Security.AdminTabId.ToString() || (fileName != "showtabs.aspx" && fileName != "showpage.aspx"))
                        throw new Talteria.CRM.Core.Licensing.LicenseSubsystemsExceeding(String.Format(ASPNetPortal._.__[@"LICENSING_LicenseCountOverloaded"], s.Name, s.NamedUsers.ToString(), nUsedNumber.ToString()));
                }
            }

			// Requesting a postback reference makes the page emit __doPostBack and its hidden
			// fields, which the OnLoad script replaces at window load.
			this.Page.GetPostBackEventReference(this);
      
			base.OnPreRender (e);
		}

		protected override void Render(HtmlTextWriter writer)
		{			
			// The page passes through Functions.HTMLEncode before the normal render writes output.
			Functions.HTMLEncode(this);
			base.Render (writer);
		}
		#endregion
		#endregion <%-- Static Page Methods --%>


		#region { Client redirect and go back }

		/// <summary>
		/// Resolution order: a GoBackURL request value that is http or https and points at the
		/// request host or the application host; then the referrer kept in view state; then the
		/// application root.
		/// </summary>
		System.Uri _GoBackUri {
			get { 
				Uri url = null;
				
				if( Request["GoBackURL"] != null ) 
				{
					string Url = Request["GoBackURL"];		
					// The Uri constructor throws for a relative or malformed value, so GoBackURL
					// must be an absolute URL.
					url = new System.Uri(Url);		
					if (!IsApplicationHostUri(url))
						url = null;
				}
				if (url == null) {
					url = this.ViewState["PortalUrlReferrerMemorizer"] as Uri;

					if (url == null)
						url = new System.Uri(Dorledex.Functions.GetCurrentFullURL);
				}

				return url;
			}
			// Stored in view state, so the value survives only across postbacks of the same page.
			set { this.ViewState["PortalUrlReferrerMemorizer"] = value; }
		}


		private bool IsApplicationHostUri(System.Uri url)
		{
			if (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps)
				return false;
			if (string.Compare(url.Host, Request.Url.Host, true) == 0)
				return true;
			return string.Compare(url.Host, new System.Uri(Dorledex.Functions.GetCurrentFullURL).Host, true) == 0;
		}

		public bool IsGoBackPossible {
			// Depends only on the Referer header, not on GoBackURL or the stored value.
			get { return Request.UrlReferrer != null; }
		}

		public System.Uri GoBackUri {
			get { return _GoBackUri; }
			set { _GoBackUri = value; }
		}



		/// <summary>
		/// Performs go back.
		/// </summary>
		public virtual void GoBack()
		{
			// Goes to the target resolved by _GoBackUri; with true the response ends there.
			string url = _GoBackUri.AbsoluteUri;
			Response.Redirect(url, true); // ending response after redirection is a must!
		}

		#endregion





		#region { Static View State Handling... }

		/// <summary>
		/// I7.4. FR. Server-side storage of view-state data.
		/// Loads view state using the server-side manager if activated.
		/// </summary>
		/// <returns></returns>
		protected override object LoadPageStateFromPersistenceMedium()
		{
			// With server-side storage on, any null from LoadViewState becomes a
			// ViewStateExpiredException. That covers a missing field, a non-GUID value or missing
			// stored state.
			if(ViewStateSvrMgr.ServerSideEnabled) {
				object retValue = LoadViewState();
				if ( retValue == null)
					throw new ViewStateExpiredException();

				return retValue;
			}
			else 
				return base.LoadPageStateFromPersistenceMedium();

		}

		/// <summary>
		/// I7.4. FR. Server-side storage of view-state data.
		/// Performs view state saving using server-side view state manager if activated.
		/// </summary>
		/// <param name="viewState"></param>
		protected override void SavePageStateToPersistenceMedium(object viewState)
		{
			// The choice of storage must match the one used on the next load, since each reads
			// only its own medium.
			if (ViewStateSvrMgr.ServerSideEnabled)
				SaveViewState(viewState);
			else 
				base.SavePageStateToPersistenceMedium(viewState);

		}

		/// <summary>
		/// I7.4. FR. Server-side storage of view-state data.
		/// </summary>
		/// <returns></returns>
		private object LoadViewState() {

			// Returns null for a missing field, a non-GUID value or a missing stored string;
			// throws ViewStateExpiredException when no manager exists for the id.
			if (_formatter == null)
				_formatter = new LosFormatter();

			if (Request.Form[VIEW_STATE_FIELD_NAME] == null)
				return null;

			string svrMgrId = null;
			try
			{
				// The Guid round trip normalises the id, so a braced or upper-case value becomes
				// the lower-case hyphenated form used as the key.
				Guid svrMgrAccessToken = new Guid(Request.Form[VIEW_STATE_FIELD_NAME]);
				svrMgrId = svrMgrAccessToken.ToString(); 
			}
			catch
			{
				return null;
			}
			ViewStateSvrMgr mgr = ViewStateSvrMgr.GetViewStateSvrMgr(svrMgrId);
			if (mgr == null)
				throw new ViewStateExpiredException();

			string viewState = mgr.GetViewState(svrMgrId);
			if (viewState == null)
				return null;
			
			// The stored text is what SaveViewState produced with LosFormatter, so the same
			// formatter reads it back.
			return _formatter.Deserialize(viewState);
		}


		/// <summary>
		/// I7.4. FR. Server-side storage of view-state data.
		/// </summary>
		/// <param name="viewState"></param>
		private void SaveViewState(object viewState) {
			// Serialises to text, lets the manager for the previous id store it and return the id,
			// then writes that id to the hidden field read by LoadViewState.
			if (_formatter == null)
				_formatter = new LosFormatter();

			StringBuilder sb = new StringBuilder();
			StringWriter writer = new StringWriter(sb);
			_formatter.Serialize(writer, viewState);
			
			// viewStateID is null on the first save in this page instance; the returned id
			// replaces it.
			viewStateID = ViewStateSvrMgr.GetViewStateSvrMgr(viewStateID).SaveViewState(sb.ToString());
			RegisterHiddenField(VIEW_STATE_FIELD_NAME, viewStateID);
		}

        public static bool PackViewState
        {
            get
            {
                // Fixed at false.
                return false;
            }
        }

		#endregion



		#region <%-- Static Tools and Checkers --%>

		internal static bool IsUpLevelBrowser
		{
			get { return Dorledex.Functions.IsUpLevelBrowser(); }
		}

		#endregion <%-- Static Tools and Checkers --%>

		#region <%-- Static Redirect Tools --%>



		/// <summary>
		/// Maps the type through GetPageUrl, then adds the current mid, tabid and highlightTabId as
		/// below.
		/// </summary>
		public static string GetRedirectURL (Type ToPage, params string[] NameValue)
		{
			return GetRedirectURL (GetPageUrl(ToPage), NameValue);
		}


		/// <summary>
		/// Example: no mid, tabid=3 and pairs ("id","7") give mid=-1, tabid=3, id=7 on the URL.
		/// Parameter order follows Hashtable enumeration, not argument order.
		/// </summary>
		public static string GetRedirectURL ( string url, params string[] NameValue)
		{
			HttpRequest request = HttpContext.Current.Request;
			string[] strNameValue;
			if (request["highlightTabId"] == null)
			{
				// Concatenating with "" turns a missing mid into an empty string, which then
				// becomes "-1". A missing tabid stays null and ends up as "tabid=" in the URL.
				string mod_id = "" + request["mid"];
				if (mod_id.Length == 0) mod_id = "-1";
				string[] states = new string[] { "mid",mod_id,
													"tabid",request["tabid"] };
				// The current mid, tabid and, when present, highlightTabId come first; a caller
				// passing one of the same names overrides the current value.
				strNameValue = new string[NameValue.Length+states.Length];
				states.CopyTo(strNameValue,0);
				NameValue.CopyTo(strNameValue,states.Length);
			}
			else
			{
				string mod_id = "" + request["mid"];
				if (mod_id.Length == 0) mod_id = "-1";
				string[] states = new string[] { "mid",mod_id,
													"tabid",request["tabid"],
                                                    "highlightTabId",request["highlightTabId"]
												};
				strNameValue = new string[NameValue.Length+states.Length];
				states.CopyTo(strNameValue,0);
				NameValue.CopyTo(strNameValue,states.Length);
			}
			
			int i = 0;
			Hashtable Params = new Hashtable();
			string key = null;
			
			foreach ( string s in strNameValue)
			{
				// Items are read as name/value pairs: even positions are keys, odd positions
				// values. An odd count drops the last key. A later duplicate name wins.
				if ( i % 2 == 0)
					key = s.ToString();
				else
				{  
					string value = s;
						
					Params[key] = value;

				}
				i++;
			}

			return GetRedirectURL (url , Params );
		}

		/// <summary>
		/// Adds '?' when the URL has none, or '&amp;' when it has a query not already ending in '?'
		/// or '&amp;'. Each pair gets a trailing '&amp;', and trailing ones are trimmed. Example:
		/// "a.aspx?x=1" plus y=2 gives "a.aspx?x=1&amp;y=2"; an empty table leaves "a.aspx?".
		/// </summary>
		public static string GetRedirectURL( string Url, Hashtable pars )
		{
			if ( Url.IndexOf("?") == -1)
				Url += "?";
			else
				if ( !Url.EndsWith("?") && !Url.EndsWith("&"))
					Url += "&";

			foreach ( String key in pars.Keys )
				Url += key + "=" + pars[key] + "&";
			return Url.TrimEnd('&'); 
		}	

		public static void Redirect( string Url, Hashtable pars)
		{
			// Response.Redirect ends the response after sending the redirect.
			System.Web.HttpContext.Current.Response.Redirect(GetRedirectURL(Url,pars));
		}

	
		/// <summary>
		/// Unlike GetRedirectURL, this overload adds no current mid or tabid. It uses
		/// Hashtable.Add, so a repeated name throws ArgumentException; an odd count drops the last
		/// name.
		/// </summary>
		public static void Redirect( string Url, params string[] NameValue)
		{

			int i = 0;
			Hashtable Params = new Hashtable();
			string key = null;
			
			foreach ( string s in NameValue)
			{
				if ( i % 2 == 0)
					key = s.ToString();
				else
				{  
					string value = s;
						
					Params.Add( key, value);

				}
				i++;
			}

			Redirect(Url , Params );
		}
		

		public static void Redirect( Type ToPage, params string[] NameValue)
		{
			// Goes through GetRedirectURL, so the current mid, tabid and highlightTabId are
			// prepended.
			System.Web.HttpContext.Current.Response.Redirect(GetRedirectURL(ToPage,NameValue));
		}

		/// <summary>
		/// The given mid replaces the current one, while tabid and highlightTabId still come from
		/// the request.
		/// </summary>
		public static void Redirect(int mid, Type ToPage)
		{
			HttpRequest request = HttpContext.Current.Request;
			string[] strNameValue;
			if (request["highlightTabId"] == null)
			{
				strNameValue = new string[] { "mid",mid.ToString(),
													"tabid",request["tabid"] };
			}
			else
			{
				strNameValue = new string[] { "mid",mid.ToString(),
												"tabid",request["tabid"],
                                                "highlightTabId",request["highlightTabId"]
											};
			}
			
			Redirect( GetPageUrl(ToPage), strNameValue);
		}

		public static void Redirect( Type ToPage)
		{
			HttpRequest request = HttpContext.Current.Request;
			// int.Parse throws when mid is missing or not numeric.
			Redirect(int.Parse(request["mid"]),ToPage);
		}

		/// <summary>
		/// Example: a type ASPNetPortal.Admin.Users becomes "&lt;full URL&gt;/Admin/Users.aspx".
		/// Every occurrence of the prefixes is removed, and each remaining '.' becomes '/'.
		/// </summary>
		public static string GetPageUrl(Type t1)
		{
			string Url = "";
			
			Url = t1.FullName;
			
			if ( Url.IndexOf("ASPNetPortal") > -1 || Url.IndexOf("Dorledex") > -1)
			{
				
				Url = Url.Replace("ASPNetPortal.","");
				Url = Url.Replace("Dorledex.","");
				Url = Url.Replace(".",@"/");
				Url+=".aspx";
			}
			else
			{
				// Other namespaces map two known prefixes to their DesktopModules folders, e.g.
				// Ixleria.Torlafen.Activities.Web.Tasks becomes
				// DesktopModules/Activities/Tasks.aspx.
				Url = Url.Replace("Ixleria.Torlafen.Activities.Web","DesktopModules/Activities");
				Url = Url.Replace("Ixleria.ChangeManagement.Web","DesktopModules/ChangeManagement");
				Url = Url.Replace(".",@"/");
				Url+=".aspx";
			}
			

			return Dorledex.Functions.GetCurrentFullURL + @"/" + Url;
		}

		public static string RequestApplicationPath
		{
			get
			{
				string ApplicationPath = HttpContext.Current.Request.ApplicationPath;

				// The root application "/" becomes "", so appending "/page.aspx" gives no double
				// slash; "/crm" is returned unchanged.
				if ( ApplicationPath == @"/")
					return @"";
				return ApplicationPath;
			}
		}

		#endregion <%-- Static Redirect Tools --%>

		// Portal/Portlet abstract API
	
		protected virtual int GetAccessModuleId() { return 1; }

		protected virtual int GetModuleInstanceId() { return 1; }

		protected virtual string GetModuleTabAuthRoles() { return ""; }

		protected virtual string GetModuleTabEditRoles() { return ""; }

		/// <summary>
		/// Builds the style block that colours the header, navigation and edit area.
		/// </summary>
		private static string BuildStyle(string color, string spaces, string tabs, string extra)
		{
			// Every line starts with CRLF. spaces indents most rules, tabs indents the
			// #ContentEdit rules, and extra is placed just before the closing tag.
			return "\r\n" + spaces + "<style>"
				+ "\r\n" + spaces + "#GeneralHeader .SelectedTab, #GeneralNavigation, #GeneralHeaderSpace, #ContentEditTitle, #GeneralSpacer"
				+ "\r\n" + spaces + "{background-color: " + color + "; !important;}"
				+ "\r\n" + tabs + "#ContentEdit"
				+ "\r\n" + tabs + "{ border: 10px " + color + " solid; !important; }"
				+ "\r\n" + spaces + "#CompanyContent"
				+ "\r\n" + spaces + "{background-color: " + color + "; !important}"
				+ "\r\n" + spaces + "FIELDSET "
				+ "\r\n" + spaces + "{border: 1px solid " + color + "; !important}"
				+ extra
				+ "\r\n" + spaces + "</style>";
		}

		/// <summary>
		/// Runs once per app domain before first use of the class, after the field initialisers, so
		/// the colour fields already hold their values.
		/// </summary>
		static Portal()
		{
			string spaces = "        ";
			string tabs = "\t\t\t\t";

			string[] pomStyle = new string[7];
			pomStyle[0] = BuildStyle(contactsColor, spaces, tabs, "");			// contacts
			pomStyle[1] = BuildStyle(activitiesColor, spaces, tabs, "");		// activities
			pomStyle[2] = BuildStyle(companyColor, spaces, tabs, "");			// company
			pomStyle[3] = BuildStyle(busOpportunitiesColor, spaces, tabs, "");	// business opportunities
			pomStyle[4] = BuildStyle(reportsColor, spaces, tabs, "");			// reports
			// The desktop entry also stretches GeneralContent to full width from the left edge.
			pomStyle[5] = BuildStyle(winXPDesktopColor, spaces, tabs,
				"\r\n" + spaces + "#GeneralContent\r\n" + spaces + "{left: 0px;width:100%;}");
			// Same rules as the others, only indented differently.
			pomStyle[6] = BuildStyle(campaignColor, "          ", "\t\t\t\t\t", "");	// campaign

			ArrayStyles = pomStyle;
		}
	}//Class Portal
}
