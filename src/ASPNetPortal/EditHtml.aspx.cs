/*
 * Edits the HTML text of one module in the culture chosen in the Cultures1 control. Page_Load
 * reads the module id and chooses between the rich editor and the plain DesktopText box. Saving,
 * through either the update button or a culture switch, writes the visible editor's content
 * through UpdateHTMLContent under the culture captured in Page_Load. OnPreRender then reloads the
 * stored text for the current culture, so after the events run the form shows what the database
 * holds.
 */
namespace ASPNetPortal{
      using System;
      using System.Data.SqlClient;
      using System.Web;
      using System.Web.UI;
      using System.Web.UI.HtmlControls;
      using System.Web.UI.WebControls;
      using Dorledex;

      public class EditHtml : Portal {
            #region Kontroly
		
            protected System.Web.UI.WebControls.TextBox	DesktopText;
            protected System.Web.UI.WebControls.TextBox	MobileSummary;
            protected System.Web.UI.WebControls.TextBox	MobileDetails;
            protected System.Web.UI.WebControls.Button	updateButton;
            protected System.Web.UI.WebControls.LinkButton cancelButton;
            protected System.Web.UI.WebControls.Label	CreatedBy;
            protected System.Web.UI.WebControls.Label	CreatedDate;
            protected HtmlEditorWebControl				HtmlEditorWebControl1;
            protected Cultures							Cultures1;
            protected System.Web.UI.WebControls.TextBox	CategoryField;

            #endregion
            private string  ActualCulture = null;
            int moduleId	= 0;


            protected override int GetModuleInstanceId() { return moduleId; }
            protected override int GetAccessModuleId() { return PortalSecurity.GetModuleDefIdByInstanceId(this.GetModuleInstanceId()); }
            
            /// <summary>
            /// Returns module authorized roles
            /// </summary>
            protected override string GetModuleTabAuthRoles() {
                  PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                  return PortalSecurity.GetTabAccessAuthorizedRoles(settings.ActiveTab.TabId);
            }

            protected override string GetModuleTabEditRoles() {
                  PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                  return PortalSecurity.GetTabAuthorizedEditors(settings.ActiveTab.TabId);

            }
      
            private void Page_Load(object sender, System.EventArgs e) {
                  // A missing Mid becomes "0" and parses to 0.
                  moduleId	= int.Parse("0"+Request.Params["Mid"]);
            
                  //If the browser supports the HTML editor, the editor is shown,
                  //otherwise the editor is hidden and an area for HTML code is visible.
			if(Functions.IsUpLevelBrowser()) {
                  this.HtmlEditorWebControl1.Visible = true;
                  HtmlEditorWebControl1.DisableButtonId = updateButton.ClientID;
                  this.DesktopText.Visible = false;
            } else {
                  this.HtmlEditorWebControl1.Visible = false;
                  this.DesktopText.Visible = true;
            }
            
            // Captured during Load, before postback events such as CustomCultureClick are raised,
            // so CulturesClick saves the text under the culture read here.
            ActualCulture = this.Cultures1.CurrentCultureInfo.Name;
            this.Cultures1.ShowTitle = false;

		}
            #region Web Form Designer generated code

            public EditHtml() {
                  Page.Init += new System.EventHandler(Page_Init);
            }

            private void Page_Init(object sender, EventArgs e) {
                  InitializeComponent();
            }
		
            /// <summary>
            ///		Required method for Designer support - do not modify
            ///		the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent() {    
                  updateButton.Click += new EventHandler(this.UpdateBtn_Click);
                  cancelButton.Click += new EventHandler(this.CancelBtn_Click);
                  this.Load += new System.EventHandler(this.Page_Load);
                  this.Cultures1.CustomCultureClick += new RepeaterCommandEventHandler(this.CulturesClick);
            }
            #endregion

            /// <summary>
            /// Saves the edits under ActualCulture; OnPreRender then loads the text for whatever
            /// culture Cultures1 reports.
            /// </summary>
            private void CulturesClick(object source, RepeaterCommandEventArgs e) {
                  UpdateHTMLContent(ActualCulture); }
		
            /// <summary>
            /// Runs after the click handlers, so it shows the text just saved or the text of a
            /// newly chosen culture. Without a stored record, the author line shows the current
            /// user's name and today's date. Mobile fields are HTML-decoded here and encoded again
            /// on save.
            /// </summary>
            protected override void OnPreRender(EventArgs e) {
                  HtmlTextDB html	 = new HtmlTextDB();
                  SqlDataReader dr = html.GetHtmlText(moduleId,this.Cultures1.CurrentCultureInfo.Name); 
                  string actualUser = "";
                  UsersDB u = new UsersDB();
                  // The display name is looked up by login name; if no row matches, it stays
                  // empty.
                  SqlDataReader ud = u.GetSingleUser(this.Context.User.Identity.Name);

                  if (ud.Read())
                        actualUser = ud["Name"].ToString();
                  ud.Close();

                  if (dr.Read()) {
                        DesktopText.Text		= (string) dr["DesktopHtml"];
                  		HtmlEditorWebControl1.Html		= (string) dr["DesktopHtml"];
					
                        MobileSummary.Text	= base.Server.HtmlDecode((string) dr["MobileSummary"]);
                        MobileDetails.Text	= base.Server.HtmlDecode((string) dr["MobileDetails"]);
                        CreatedBy.Text		= "Autor: " + dr["Name"];
                        CreatedDate.Text	= ((System.DateTime) dr["CreatedDate"]).ToShortDateString();
                        CategoryField.Text	= dr["Category"].ToString();
                  }
                  else {
                        CreatedBy.Text		= "Autor: " + actualUser;
                        CreatedDate.Text	= System.DateTime.Now.ToShortDateString();
                  }
                  dr.Close();
                  base.OnPreRender (e);
            }

            private void UpdateBtn_Click(object sender, System.EventArgs e) {
                  UpdateHTMLContent(ActualCulture);
                  GoBack();
            }
				

            private void CancelBtn_Click(object sender, System.EventArgs e) {
                  GoBack();		
            }

            private void UpdateHTMLContent(string cultureName) {
                  string actualUser = "";
                  UsersDB u = new UsersDB();
                  SqlDataReader ud = u.GetSingleUser(this.Context.User.Identity.Name);
                  if (ud.Read()) 
                        actualUser = ud["Name"].ToString();
                  ud.Close();
                  HtmlTextDB html = new HtmlTextDB();
                  // Uses the same browser test as Page_Load, so the content of the visible editor
                  // is the one saved.
                  if(Functions.IsUpLevelBrowser()) {
                        html.UpdateHtmlText(moduleId, HtmlEditorWebControl1.Html, base.Server.HtmlEncode(MobileSummary.Text), base.Server.HtmlEncode(MobileDetails.Text), actualUser,cultureName,CategoryField.Text);
                  }
                  else {
                        html.UpdateHtmlText(moduleId, DesktopText.Text, base.Server.HtmlEncode(MobileSummary.Text), base.Server.HtmlEncode(MobileDetails.Text), actualUser,cultureName,CategoryField.Text);
                  }
            }
      }
}
