/*
 * Builds the editor page for one event entry of an events module. Page_Load reads the module id
 * and optional item id from the query, checks that the item belongs to that module, and on the
 * first request fills the form from the stored event or prepares an empty one. The save handlers
 * validate the two visibility dates, upload any chosen document or icon through saveFiles, and
 * pass every field to EventsDB.UpdateEvent before calling GoBack. OnPreRender writes the browser
 * scripts that check the form and wire the file pickers to the preview controls. moduleId and
 * itemId are parsed again on each request in Page_Load, and the click handlers that run later
 * depend on them.
 */
namespace ASPNetPortal{
      using System;
      using System.Data;
      using System.Data.SqlClient;
      using System.Web;
      using System.Web.UI;
      using System.Web.UI.HtmlControls;
      using System.Web.UI.WebControls;
      using ASPNetPortal.Admin;
      using ASPNetPortal.Components.UserControls;
      using ASPNetPortal.Components.WebControls;
      using Ixleria.Torlafen.Contacts.Support;
      using Dorledex;

      /// <summary>
      ///	The EditEvents class is used to display the form that allows editors
      /// to update/delete existing events and to create new events.
      /// </summary>
      public class EditEvents : Portal {

            protected ASPNetPortal.Components.UserControls.DaySelector	DaySelectorVisibleFrom;
            protected ASPNetPortal.Components.UserControls.DaySelector	DaySelectorVisibleTo;
            protected ASPNetPortal.Components.UserControls.LabelEdit		TitleField;
            protected System.Web.UI.WebControls.Label					LabelTitleField;
            protected System.Web.UI.WebControls.Label					LabelDaySelectorVisibleFrom;
            protected System.Web.UI.WebControls.Label					LabelDaySelectorVisibleTo;
            protected System.Web.UI.WebControls.TextBox					DescriptionField;
            protected ASPNetPortal.Components.UserControls.LabelEdit		WhereWhenField;
            protected System.Web.UI.WebControls.Label					LabelWhereWhenField;
            protected ASPNetPortal.Components.WebControls.Button			updateButton;
            protected ASPNetPortal.Components.WebControls.Button			authSaveButton;
            protected System.Web.UI.WebControls.LinkButton				cancelButton;
            protected ASPNetPortal.Components.WebControls.Button			deleteButton;
            protected System.Web.UI.WebControls.Label					CreatedBy;
            protected System.Web.UI.WebControls.Label					CreatedDate;
            protected System.Web.UI.WebControls.TextBox					CategoryField;
            protected HtmlEditorWebControl								HtmlEditorWebControl1;
            protected HtmlTableRow										TRline;
            protected Cultures											Cultures;
            protected System.Web.UI.WebControls.RadioButton				RadioEventNone;
            protected System.Web.UI.WebControls.RadioButton				RadioEventDoc;
            protected System.Web.UI.WebControls.RadioButton				RadioEventURL;
            protected System.Web.UI.WebControls.RadioButton				RadioIconNone;
            protected System.Web.UI.WebControls.RadioButton				RadioIconPicture;
            protected System.Web.UI.WebControls.RadioButton				RadioEventPage;
            protected System.Web.UI.WebControls.TextBox					rawURL;
            protected System.Web.UI.WebControls.HyperLink				EventDocumentLabel;
            protected System.Web.UI.HtmlControls.HtmlInputFile			EventFile;
            protected ModuleChooser										DocumentURL;
            protected System.Web.UI.WebControls.Image					IconeImage;
            protected System.Web.UI.WebControls.Label					ChoosedIcon;
            protected System.Web.UI.HtmlControls.HtmlInputFile			IconFile;
            protected System.Web.UI.WebControls.DropDownList			OrderDropDown;
            
            
            /// <summary>
            /// Set from the ItemId query value in Page_Load on every request. It stays 0 when none
            /// is given; the delete button is then hidden and DeleteBtn_Click deletes nothing.
            /// </summary>
            int itemId = 0;
            /// <summary>
            /// Parsed from Mid in Page_Load and returned by GetModuleInstanceId, so it reads 0
            /// until Page_Load has run.
            /// </summary>
            int moduleId = 0;
            EventsDB events = new EventsDB();
            /// <summary>
            /// Filled by SetDaySelectorVariables from the two day selectors just before UpdateEvent
            /// is called; nothing is kept here between requests.
            /// </summary>
            private NullableDateTime _visibleTo;
            private NullableDateTime _visibleFrom;
            protected override int GetModuleInstanceId() { return moduleId; }
            protected override int GetAccessModuleId() { return PortalSecurity.GetModuleDefIdByInstanceId(this.GetModuleInstanceId()); }

            /// <summary>
            /// Returns module authorized roles
            /// </summary>
            protected override string GetModuleTabAuthRoles() {
                  // Reads the settings object stored in the request's Items under
                  // "PortalSettings"; the roles come from the active tab, not from this module
                  // instance.
                  PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                  return PortalSecurity.GetTabAccessAuthorizedRoles(settings.ActiveTab.TabId);
            }

            /// <summary>
            /// Same lookup as GetModuleTabAuthRoles, but returns the tab's editor roles.
            /// </summary>
            protected override string GetModuleTabEditRoles() {
                  PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                  return PortalSecurity.GetTabAuthorizedEditors(settings.ActiveTab.TabId);

            }

            /// <summary>
            /// Adds items 1..top with equal text and value; a top of 0 or less leaves the list
            /// empty. Example: top 3 gives 1, 2, 3.
            /// </summary>
            private void LoadOrderDropDown(int top) {
                  for(int i=1; i<=top;i++) {
                        System.Web.UI.WebControls.ListItem it = new ListItem(i.ToString(), i.ToString());
                        this.OrderDropDown.Items.Add(it);
                  }

            }
        private void Page_Load(object sender, System.EventArgs e) {
            // The rich editor and the plain DescriptionField are shown one at a time. The save
            // handlers take the description from whichever one is visible, so these two flags must
            // stay in step.
            if(Functions.IsUpLevelBrowser()) {
                  this.HtmlEditorWebControl1.Visible = true;
                  this.DescriptionField.Visible		= false;
            } else {
                  this.HtmlEditorWebControl1.Visible = false;
                  this.DescriptionField.Visible		= true;
            }

            // Prefixing "0" makes a missing Mid parse as 0 and "12" parse as 12 (from "012"); a
            // non-numeric value still throws.
            moduleId = int.Parse("0"+Request.Params["Mid"]);

            // Runs on postbacks too, so the click handlers see the item id. CheckItemModule throws
            // when the item does not exist or belongs to a module other than Mid.
            if (Request.Params["ItemId"] != null) {
				itemId = int.Parse(Request.Params["ItemId"]);
				CheckItemModule();
				deleteButton.Visible = true;
			}
			else
				deleteButton.Visible = false;

			// get authorized roles from database
			DataSet dsRoles = PortalSecurity.GetAuthorizedRolesForSingleModuleInstance(this.moduleId);
			// authRoles stays empty when no row comes back, and an empty value leaves
			// authSaveButton visible below.
			string authRoles = "";
			if ((dsRoles != null) && (dsRoles.Tables.Count > 0)) {
				DataTable dtRoles = dsRoles.Tables[0];
				if (dtRoles.Rows.Count > 0)
					authRoles = Convert.ToString(dtRoles.Rows[0]["AuthorizedRoles"]);
			}

			// Fields are filled only on the first request; on postbacks the controls keep the
			// values the user posted.
			if (!Page.IsPostBack) {
				// If an ItemId has been specified, update
				// an existing event
				int topOrder = this.events.GetTopOrder(this.moduleId, "");
				if (itemId != 0) {
                        this.LoadOrderDropDown(topOrder);
                        System.DateTime ndtVisibleFrom;
                        System.DateTime ndtVisibleTo;
                        short iLinkType = 0;
                        string strLinkString = "";
                        string icon = "";
                        TRline.Visible						= true;
						
                        int order;
                        // The record is fetched for the culture stored in session; no row makes
                        // the item id invalid.
                        SqlDataReader dr	= events.GetSingleEvent(itemId, CulturesDB.SetCultureInfoFromSession().Name);
                        if (!dr.Read()) 
                              throw new Exception("Bad itemID");
						
                        TitleField.Text		= (string) dr["Title"];
                        DescriptionField.Text = (string) dr["Description"];
                        HtmlEditorWebControl1.Html = (string) dr["Description"];
                        CreatedBy.Text		= "Autor: " + dr["Name"];
                        WhereWhenField.Text	= (string) dr["WhereWhen"];
                        CreatedDate.Text	= ((System.DateTime) dr["CreatedDate"]).ToShortDateString();
                        this.CategoryField.Text	= dr["Category"].ToString();
                        // CheckItemModule has already ensured this equals the Mid value.
                        this.moduleId = int.Parse(dr["ModuleID"].ToString());
                        
                        order = int.Parse(dr["OrderInList"].ToString());
                        // Selects the stored order. An order outside 1..topOrder finds no item, so
                        // IndexOf returns -1.
                        this.OrderDropDown.SelectedIndex = this.OrderDropDown.Items.IndexOf(this.OrderDropDown.Items.FindByValue(order.ToString()));

                        // A missing or non-numeric column falls back to link type 0 with no link
                        // text.
                        try{
                              iLinkType = short.Parse(dr["linkType"].ToString());
                              strLinkString = dr["linkString"].ToString();
                        }catch(Exception ex){
                              iLinkType = 0;
                              strLinkString = "";
                        }

                        // Link type codes match saveFiles: 0 none, 1 uploaded document shown as a
                        // hyperlink, 2 page chosen in DocumentURL, 3 raw URL in rawURL. Any other
                        // value checks no link radio button.
                        switch(iLinkType) {
                              case 0:
                                    RadioEventNone.Checked = true;
                                    
                                    this.EventDocumentLabel.Text	= "";
                                    this.DocumentURL.Value		= "";
                                    break;
                              case 1:
                                    RadioEventDoc.Checked = true;
                                    this.EventDocumentLabel.Text	= strLinkString;
                                    this.DocumentURL.Value		= "";
                                    this.EventDocumentLabel.NavigateUrl	= strLinkString;
                                    break;
                              case 2:
                                    RadioEventPage.Checked = true;
                                    EventDocumentLabel.Text	= "";
                                    this.DocumentURL.Value		= strLinkString;
                                    break;
                              case 3:
                                    RadioEventURL.Checked = true;
                                    this.EventDocumentLabel.Text	= "";
                                    this.DocumentURL.Value		= "";
                                    this.rawURL.Text			= strLinkString;
                                    break;
                        }

                        // A missing icon column counts as no icon.
                        try{
                              icon = dr["icon"].ToString();
                        }catch(Exception ex){
                              icon = "";
                        }
				
                        // A non-empty icon path selects the picture option and previews it.
                        // Otherwise the preview is hidden through its CSS class, which OnPreRender
                        // sets again from the radio state.
                        if((icon != null) && (icon.Length > 0)){
                              this.ChoosedIcon.Text		= icon;
                              this.RadioIconPicture.Checked = true;
                              this.IconeImage.ImageUrl	= icon;
                        } else {
                              this.RadioIconNone.Checked	= true;
                              this.ChoosedIcon.Text		= "";
                              this.IconeImage.CssClass	= "Image_hidden";
                        }
				
                        // The selector starts empty. If ExpireDate cannot be cast to a date, the
                        // cast throws and the selector stays empty; otherwise only the date part
                        // is kept.
                        DaySelectorVisibleTo.SelectedDate = new NullableDateTime((string)null);

                        try	{ 
                              ndtVisibleTo	= (System.DateTime) dr["ExpireDate"]; 
                              ndtVisibleTo	= ndtVisibleTo.Date;
                              DaySelectorVisibleTo.SelectedDate = new NullableDateTime(ndtVisibleTo);
                        }
                        catch {
                              ndtVisibleTo	= DateTime.MaxValue.Date.AddDays(-1);
                        }

                        // VisibleFrom follows the same pattern: an unreadable value leaves the
                        // start date empty.
                        DaySelectorVisibleFrom.SelectedDate = new NullableDateTime((string)null);
                        try	{
                              ndtVisibleFrom = (System.DateTime) dr["VisibleFrom"];
                              ndtVisibleFrom	= ndtVisibleFrom.Date;
                              DaySelectorVisibleFrom.SelectedDate = new NullableDateTime(ndtVisibleFrom);
                        }
                        catch {
                              ndtVisibleFrom	= DateTime.Today;
                        }
				
                        // Users outside the module's authorized roles lose authSaveButton; an
                        // empty role string shows it to everyone.
                        if ((authRoles != null) && (authRoles != "")){
                              if (!PortalSecurity.IsInRoles(authRoles)) {
                                    this.authSaveButton.Visible = false;
                                    Page.Trace.Warn("Auth button not visible, authRoles='"+authRoles+"'");
                              }
                        }
                        
                        dr.Close();
                  }
                  else {
                        // A new event gets one extra slot, and the first item, order 1, is
                        // preselected. Example: topOrder 4 gives 1..5 with 1 selected.
                        this.LoadOrderDropDown(topOrder+1);
                        this.OrderDropDown.SelectedIndex = 0;
                        this.RadioEventNone.Checked = true;
                        this.RadioIconNone.Checked = true;
                        if ((authRoles != null) && (authRoles != "")){
                              if (!PortalSecurity.IsInRoles(authRoles))
                                    this.authSaveButton.Visible = false;
                        }
                  }
            }
      }
      
            #region Web Form Designer generated code
            /// <summary>
            /// Hooks Page_Init so that InitializeComponent, which also wires Page_Load, runs before
            /// Load.
            /// </summary>
            public EditEvents() {
                  Page.Init += new System.EventHandler(Page_Init);
            }

            private void Page_Init(object sender, EventArgs e) {
                  //
                  // CODEGEN: This call is required by the ASP.NET Web Form Designer.
                  //
                  InitializeComponent();
                  // Pairs each edit control with the label that captions it.
                  TitleField.AttachedLabel = this.LabelTitleField;
                  WhereWhenField.AttachedLabel = this.LabelWhereWhenField;
                  DaySelectorVisibleFrom.AttachedLabel = this.LabelDaySelectorVisibleFrom;
                  DaySelectorVisibleTo.AttachedLabel = this.LabelDaySelectorVisibleTo;
            }
		
            /// <summary>
            ///		Required method for Designer support - do not modify
            ///		the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent(){    
                  this.updateButton.ServerClick += new EventHandler(this.UpdateBtn_Click);
                  this.authSaveButton.ServerClick += new EventHandler (this.authSaveButton_Click);
                  cancelButton.Click	+= new EventHandler(this.CancelBtn_Click);
                  this.deleteButton.ServerClick += new EventHandler(this.DeleteBtn_Click);
                  this.Load			+= new System.EventHandler(this.Page_Load);
                  this.DaySelectorVisibleFrom.CalendarOpen += new System.EventHandler(this.DaySelectorVisibleFrom_CalendarOpen);
                  this.DaySelectorVisibleTo.CalendarOpen += new System.EventHandler(this.DaySelectorVisibleTo_CalendarOpen);
            }
            #endregion

            /// <summary>
            /// Reads the event and throws when there is no row or its ModuleID differs from
            /// moduleId; the finally block closes the reader on both paths. It must run after
            /// moduleId and itemId are parsed.
            /// </summary>
            private void CheckItemModule() {
                  SqlDataReader dr = events.GetSingleEvent(itemId, CulturesDB.SetCultureInfoFromSession().Name);
                  try {
                        if (!dr.Read() || int.Parse(dr["ModuleID"].ToString()) != moduleId)
                              throw new Exception("Bad itemID");
                  } finally {
                        dr.Close();
                  }
            }

            /// <summary>
            /// Returns the part after the last '/' or '\'. Each pass searches both separators from
            /// just past the current one and moves to the larger index found; when both searches
            /// give -1 the loop ends. Example: "C:\docs\a.pdf" visits 2, then 7, then finds none,
            /// returning "a.pdf". With no separator, i stays -1 and the whole string is returned.
            /// </summary>
            private string getFileName(string str) {
                  int slash	= 0;
                  int s = str.IndexOf("/");
                  int d = str.IndexOf("\\");
                  if (s > d) 
                        slash = s;
                  else
                        slash = d;
                  int i = -1;
                  while (slash >= 0) {
                        i = slash;
                        s		= str.IndexOf("/", i+1);
                        d	= str.IndexOf("\\", i+1);
                        if (s > d) 
                              slash = s;
                        else
                              slash = d;
                  }
                  return str.Substring(i+1, str.Length - i - 1);
            }

            /// <summary>
            /// Saves the upload under the documents folder, or the icon folder when icon is true,
            /// keeping the client's file name, so a same-named file is replaced. Returns the
            /// app-relative path that is passed on to UpdateEvent.
            /// </summary>
            private string saveFile(HttpPostedFile file, bool icon) {
                  // path to file
                  string strPath = "";
                  if(!icon)
                        strPath += "~/data/documents/events";
                  else
                        strPath += "~/data/uploadedImages/events";

                  // name of file
                  string strName = getFileName(file.FileName);
                  // Trailing dots and spaces are trimmed before the extension is taken, and the
                  // result is lower-cased. Example: "x.ASPX. " is compared as ".aspx".
                  string strExt = System.IO.Path.GetExtension(strName.TrimEnd('.', ' ')).ToLower();
                  // A name with a colon or an extension in this list is refused with an exception
                  // before anything is written.
                  if (strName.IndexOf(":") >= 0 || Array.IndexOf(new string[] {".aspx", ".asp", ".ascx", ".asax", ".ashx", ".asmx", ".axd", ".asa", ".cer", ".cdx", ".config", ".cs", ".vb", ".cshtml", ".vbhtml", ".shtml", ".shtm", ".stm", ".svc", ".rem", ".soap", ".master", ".php", ".pl", ".cgi"}, strExt) >= 0)
                        throw new Exception("Bad file type");

                  // MapPath turns the virtual folder into a disk path; SaveAs needs that folder to
                  // exist.
                  string strPathNSource = Server.MapPath(strPath)+"/"+strName;
                  // let's save file
                  file.SaveAs(strPathNSource);

                  // return virtual path to file
                  return strPath + "/" + strName;
            }

            /// <summary>
            /// Turns the radio choices into the values UpdateEvent stores: link type 0–3 with its
            /// URL, and an icon path. A new upload takes precedence; without one, the value already
            /// shown on the form is kept, so saving again keeps an earlier file. The checks run in
            /// order, so if several link radios were checked, the last one wins.
            /// </summary>
            private void saveFiles(out short linkType, out string linkUrl, out string iconUrl) {
                  iconUrl = "";
                  linkUrl = "";
                  linkType = 0;
                  if(this.RadioEventDoc.Checked) {
                        // save document and save radio button as 1
                        linkType = 1;
                        if(EventFile.PostedFile.FileName.Length > 0) {
                              linkUrl = saveFile(EventFile.PostedFile, false);
                        }
                        else
                              linkUrl = this.EventDocumentLabel.Text;
                  }

                  if(RadioEventPage.Checked) {
                        // just save URL and save radio button as 2
                        linkType = 2;
                        linkUrl = this.DocumentURL.Value;
                  }
                  if(this.RadioEventURL.Checked) {
                        // just save URL and save radio button as 3
                        linkType = 3;
                        linkUrl = this.rawURL.Text;
                  }

                  // iconUrl stays empty when the picture option is not chosen.
                  if(this.RadioIconPicture.Checked) {
                        if(IconFile.PostedFile.FileName.Length > 0)
                              iconUrl = saveFile(IconFile.PostedFile, true);
                        else 
                              iconUrl = this.ChoosedIcon.Text;
                  }
            }
            
      /// <summary>
      /// A validation error is shown by a startup alert and nothing is saved; an empty title
      /// returns silently, matching the browser-side check. Dates are copied into the fields only
      /// after validation passes, and files are written before UpdateEvent is called.
      /// </summary>
      private void UpdateBtn_Click(object sender, System.EventArgs e) {
            string sErr = ValidateDaySelectors();
            if (sErr != string.Empty) {
                  this.Page.RegisterStartupScript("errors", "<script language='JavaScript'>alert('" + sErr + "');</script>");
                  return;
            }
            if (TitleField.Text.Trim().Length == 0)
                  return;

            SetDaySelectorVariables();	
			
            string description = DescriptionField.Text;
			
            // Whichever editor Page_Load made visible holds the text being saved.
            if(!this.DescriptionField.Visible)
                  description = this.HtmlEditorWebControl1.Html;
			
            // url string od documents or news
            string linkUrl = "";

            // url string od image icon
            string iconUrl = "";

            // integer value of radio button that was ckoecked
            short linkType	= 0;


            // take care about files (upload and such)
            this.saveFiles(out linkType, out linkUrl, out iconUrl);
			
			// itemId is 0 when the page was opened without ItemId; the order is the value of the
			// selected dropdown item.
			events.UpdateEvent(moduleId, itemId, PortalSecurity.UserEmail, TitleField.Text, _visibleTo, description, WhereWhenField.Text,CategoryField.Text,this.Cultures.CurrentCultureInfo.Name,_visibleFrom, iconUrl,linkType, linkUrl, int.Parse(this.OrderDropDown.SelectedItem.Value));
			GoBack();	
		}
              
      /// <summary>
      /// Follows the same flow as UpdateBtn_Click, but without the server-side empty-title check,
      /// and it calls the UpdateEvent overload that takes an extra true argument after WhereWhen.
      /// Page_Load hides this button from users outside the module's authorized roles.
      /// </summary>
      private void authSaveButton_Click(object sender, System.EventArgs e) {
            string sErr = ValidateDaySelectors();
            if (sErr != string.Empty) {
                  this.Page.RegisterStartupScript("errors", "<script language='JavaScript'>alert('" + sErr + "');</script>");
                  return;
            }
            SetDaySelectorVariables();	
			
            string linkUrl = "";
            string iconUrl = "";
            short linkType	= 0;

            // take care about files (upload and such)
            this.saveFiles(out linkType, out linkUrl, out iconUrl);

            string description = "";
            // bacause of IE?!?
            if(!this.DescriptionField.Visible)
                  description = this.HtmlEditorWebControl1.Html;
            else 
                  description = this.DescriptionField.Text;
			
            events.UpdateEvent(moduleId, itemId, PortalSecurity.UserEmail, TitleField.Text, _visibleTo, description, WhereWhenField.Text,
                         			 true,CategoryField.Text, this.Cultures.CurrentCultureInfo.Name,_visibleFrom,
                               iconUrl,linkType, linkUrl, int.Parse(this.OrderDropDown.SelectedItem.Value));
            GoBack();
		}

		/// <summary>
		/// Deletes only a stored event (non-zero itemId), and returns to the previous page in every
		/// case.
		/// </summary>
		private void DeleteBtn_Click(object sender, System.EventArgs e) {
			if (itemId != 0) {
				EventsDB events = new EventsDB();
				events.DeleteEvent(itemId);
			}
			GoBack();
		}

		private void CancelBtn_Click(object sender, System.EventArgs e) {
			// Redirect back to the portal home page
			GoBack();		
		}

		/// <summary>
		/// Keeps only one calendar open and fills an empty field with the current date before the
		/// calendar shows.
		/// </summary>
		private void DaySelectorVisibleFrom_CalendarOpen(object sender, EventArgs e) {
			DaySelectorVisibleTo.CloseCalendar();
			
			if (DaySelectorVisibleFrom.Text.Length == 0) {
				DaySelectorVisibleFrom.SelectedDate = new NullableDateTime(System.DateTime.Now);
			}
		}


		/// <summary>
		/// Mirror of the handler above for the end date.
		/// </summary>
		private void DaySelectorVisibleTo_CalendarOpen(object sender, EventArgs e) {
			DaySelectorVisibleFrom.CloseCalendar();

			if (DaySelectorVisibleTo.Text.Length == 0) {
				DaySelectorVisibleTo.SelectedDate = new NullableDateTime(System.DateTime.Now);
			}
		}

		/// <summary>
		/// Runs on every request after the event handlers, so the scripts use the final client ids
		/// and the icon preview matches the radio state, including after a postback.
		/// </summary>
		protected override void OnPreRender(System.EventArgs e) {
			base.OnPreRender (e);
			registerControlScripts();
			registerImageScript();
			registerChangeDoc();
			
			if (this.RadioIconPicture.Checked)
				this.IconeImage.CssClass = "Image_visible";
			else
				this.IconeImage.CssClass = "Image_hidden";
			
		}

		/// <summary>
		/// Registers changeLink, which copies the file input's current value into the document
		/// hyperlink's href and text. Braces are doubled because the text goes through
		/// string.Format.
		/// </summary>
		private void registerChangeDoc() {
			string changeScript			 = @" 
				<script>
				function changeLink()
				{{
					var input = document.all('{1}');
					var link = document.all('{2}');
					link.href = input.value;
//					alert(link.innerText);
					link.innerText = input.value;
				}}
				</script>
				";
			changeScript = string.Format(changeScript, this.ClientID, this.EventFile.ClientID, this.EventDocumentLabel.ClientID);

			this.Page.RegisterClientScriptBlock("doc_script", changeScript);


		}

		/// <summary>
		/// Registers changeIcon, which previews the chosen icon file in IconeImage and shows its
		/// path in ChoosedIcon, and hideIcon, which switches the preview's CSS class. Each block
		/// has its own key, so a repeated registration in one request adds it only once.
		/// </summary>
		private void registerImageScript() {
				string changeScript			 = @"<script>
					<!--
					function changeIcon(){{
						var input = document.all('{1}');
						var picture = document.all('{2}');
						var label = document.all('{3}');
						//alert(input.value);
						picture.src = input.value;
						picture.className = 'Image_visible';
						label.innerText = input.value;
					
					}}
				-->
        </script>";
				changeScript = string.Format(changeScript, this.ClientID, this.IconFile.ClientID, this.IconeImage.ClientID, this.ChoosedIcon.ClientID);
				this.Page.RegisterClientScriptBlock("image_script", changeScript);


				changeScript			 = @"<script>
					<!--
					function hideIcon(hide){{
						var picture = document.all('{0}');
						if(!hide){{
							picture.className = 'Image_visible';
						}}
						else{{
							picture.className = 'Image_hidden';
						}}					
					}}
				-->
        </script>";
				changeScript = string.Format(changeScript, this.IconeImage.ClientID);
				this.Page.RegisterClientScriptBlock("hideImage_script", changeScript);

		}

		/// <summary>
		/// Builds form checks whose names carry the page's ClientID as a prefix. checkDoc requires
		/// a document when the document option is chosen and a URL when the URL option is chosen;
		/// checkIcon requires an icon file for the picture option; checkName requires a title.
		/// checkAll stops at the first failing check, so at most one alert appears.
		/// </summary>
		private void registerControlScripts() {
			string script = @"
					<script>
					<!--
					function {0}_checkDoc(){{
						var radio1 = document.all('{1}');
						var radio2 = document.all('{2}');
						var radio3 = document.all('{3}');
						var doc1 = document.all('{4}');
						var doc2 = document.all('{5}');

						if((radio2.checked)&& (doc1.innerText=='')){{
							alert('Zvolte dokument');
							return false;
						}}
//						alert(doc2.innerText)
//alert('{5}');
						if((radio3.checked)&& (doc2.value=='')){{
							alert('Zvolte Url adresu');
							doc2.focus();  
							return false;
						}}
						return true;
					}}
					function {0}_checkIcon(){{
						var radio = document.all('{6}');
						var icon = document.all('{7}');
						if((radio.checked)&&(icon.innerText=='')){{
							alert('Zvolte soubor icony');
							return false;
						}}
						return true;
					}}
					function {0}_checkName(){{
							var name = document.all('{8}');
							if(name.value.length==0){{		
								return false;
								
							}}
							return true;
					}}

					function {0}_checkAll(){{
						if(({0}_checkDoc())&&({0}_checkName())&&({0}_checkIcon()))
							return true;
						return false;
					}}
					-->
				</script>
				";
			script = string.Format(script, this.ClientID, this.RadioEventNone.ClientID, 
             this.RadioEventDoc.ClientID, this.RadioEventURL.ClientID,this.EventDocumentLabel.ClientID,this.rawURL.ClientID, this.RadioIconPicture.ClientID,this.ChoosedIcon.ClientID, this.TitleField.TextBox1.ClientID); 
			this.Page.RegisterClientScriptBlock("checkDoc",script);
			// Both save buttons run checkAll in the browser before posting back; the server
			// repeats the date checks.
			this.updateButton.ClientSideFunction  = this.ClientID+"_checkAll()";
			this.authSaveButton.ClientSideFunction = this.ClientID+"_checkAll()";

			
		}

     /// <summary>
     /// Must run only after ValidateDaySelectors returns empty, and before UpdateEvent reads the
     /// two fields.
     /// </summary>
     private void SetDaySelectorVariables() {
         _visibleTo = DaySelectorVisibleTo.SelectedDate;
         _visibleFrom = DaySelectorVisibleFrom.SelectedDate;
     }

		 /// <summary>
		 /// Returns an empty string when both dates parse and the start is not after the end;
		 /// otherwise it returns message lines for the alert. Parse failures are collected for both
		 /// fields and returned before the order check, and the order is compared only when both
		 /// dates are set. The "\\n" stays a backslash and n in the C# string, and the alert's
		 /// JavaScript literal turns it into a line break.
		 /// </summary>
		 private string ValidateDaySelectors() {
			Ixleria.Torlafen.Activities.Shared.NullableDateTime validTo = (Ixleria.Torlafen.Activities.Shared.NullableDateTime)(string)null;
			Ixleria.Torlafen.Activities.Shared.NullableDateTime validFrom = (Ixleria.Torlafen.Activities.Shared.NullableDateTime)(string)null;
			string sValidTo;
			string sValidFrom;
			string sErrMessage = string.Empty;
			try {
				sValidTo = DaySelectorVisibleTo.Text.Trim();
				validTo = Ixleria.Torlafen.Activities.Shared.DateTimeFunctions.GetDateFromString(sValidTo);
			} catch {
				sErrMessage = "- **Zobrazit do** musí být správné datum.\\n";
			}
			try {
				sValidFrom = DaySelectorVisibleFrom.Text.Trim();
				validFrom = Ixleria.Torlafen.Activities.Shared.DateTimeFunctions.GetDateFromString(sValidFrom);
			} catch {
				sErrMessage += "- **Zobrazit od** musí být správné datum.\\n";
			}
			if (sErrMessage != string.Empty)
				return sErrMessage;
			// Example: a start ten days after the end adds the ordering message.
			if (!validFrom.IsNull && !validTo.IsNull && validFrom.GetDateTime > validTo.GetDateTime) {
				sErrMessage += "- **Zobrazit od** musí být menší než **Zobrazit do**.\\n";
			}
			return sErrMessage;
		 }
      }
    
}
