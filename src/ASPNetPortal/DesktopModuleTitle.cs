/*
 * Renders the title bar of a portal module inside its PortalModuleControl parent and decides which
 * admin buttons the current user sees. On Load it reads PortalSettings from the request context,
 * shows move, rename, delete and settings buttons to tab managers, and shows the edit link only
 * after several role checks. PreRender re-reads the title, toggles the control panel from the
 * PortalAdministrationAllowed app setting, registers the help and title-toggle scripts, and may
 * hide the whole control. Click handlers write changes through AdminDB, clear the cached portal
 * settings and redirect back to ShowTabs.aspx. The static helpers let the parent copy the computed
 * edit right into its configuration and apply it to DataList links.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Data.SqlClient;
using System.Collections;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace ASPNetPortal
{
	/// <summary>
	/// The protected control fields come from the matching markup; the null tests on buttons in
	/// InitializeComponent and Page_Load allow markup that omits some of them.
	/// </summary>
	public abstract class DesktopModuleTitle : System.Web.UI.UserControl			
	{
		protected System.Web.UI.HtmlControls.HtmlTableCell ControlPanel;
		protected System.Web.UI.WebControls.Label ModuleTitle;
		public System.Web.UI.WebControls.HyperLink EditButton;
		protected System.Web.UI.WebControls.ImageButton HelpButton;
		protected System.Web.UI.WebControls.ImageButton ImageButtonEditModuleTitle;
		protected System.Web.UI.WebControls.ImageButton ImageButtonUp;
		protected System.Web.UI.WebControls.ImageButton ImageButtonDown;
		protected System.Web.UI.WebControls.ImageButton ImageButtonEditRights;
		
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonExtendedDelete;

		protected ASPNetPortal.Components.WebControls.Image Separator1;
		protected ASPNetPortal.Components.WebControls.Image Separator2;
		protected ASPNetPortal.Components.WebControls.Image Separator3;
		protected ASPNetPortal.Components.WebControls.Image Separator4;
		protected ASPNetPortal.Components.WebControls.Image Separator5;

		protected System.Web.UI.WebControls.TextBox TextBoxModuleTitle;
		protected System.Web.UI.WebControls.Panel PanelEditModuleTitle;
		protected System.Web.UI.WebControls.Button ButtonSaveTitle;
		protected System.Web.UI.WebControls.Button ButtonGoBack;
		protected System.Web.UI.WebControls.Label LabelErrorMessage;
		protected PortalSettings portalSettings;
		protected PortalModuleControl portalModule;
		protected int tabId;
		protected int highlightTabId;
		protected System.Web.UI.HtmlControls.HtmlGenericControl span_ModuleTitleText;
		protected System.Web.UI.HtmlControls.HtmlGenericControl span_ModuleTitle;

		/// <summary>
		/// Set by the hosting module before Load. A null EditText keeps the edit link hidden in
		/// Page_Load, and a non-empty EditImg shows an image instead of the text.
		/// </summary>
		public string EditText = null;
		public string EditUrl = null;
		public string EditImg = null;
		public string EditTarget = null;

		/// <summary>
		/// Only SetEditButton sets this true, so the help button can appear only when the edit link
		/// was enabled.
		/// </summary>
		private bool showHelp = false;
		/// <summary>
		/// Mirrors EditButton.Visible; CheckEditRights and OnPreRender read it.
		/// </summary>
		private bool EditButtonVisible = false;
		private AdminDB admin = new AdminDB();
		#region Properties
		public string TitleStyle
		{
			get
			{
				return ModuleTitle.CssClass;
			}
			set
			{
				ModuleTitle.CssClass = value;
			}
		}

		public bool ShowTitleText
		{
			get
			{
				return ModuleTitle.Visible;
			}
			set
			{
				ModuleTitle.Visible = value;
			}
		}

		private bool _alwaysShowButtons = false;
		/// <summary>
		/// When true, OnPreRender shows both title spans and enables the edit link regardless of
		/// the role checks in Page_Load.
		/// </summary>
		public bool AlwaysShowButtons
		{
			get
			{
				return _alwaysShowButtons;
			}
			set
			{
				_alwaysShowButtons = value;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Copies the EditButtonVisible of the first DesktopModuleTitle among the direct children
		/// into the parent's ModuleConfiguration.EditRights; nested children are not searched. The
		/// cast assumes cont is a PortalModuleControl. Called before this title's Load runs, it
		/// copies the default false.
		/// </summary>
		public static void CheckEditRights(Control cont)
		{
			// change in ModuleConfiguration.EditRights
			if (cont is System.Web.UI.UserControl )
			{
				foreach(Control cntrl in cont.Controls)
				{
					if (cntrl is DesktopModuleTitle)
					{
						DesktopModuleTitle title = (DesktopModuleTitle) cntrl;
						if (((PortalModuleControl) cont).ModuleConfiguration != null)
							((PortalModuleControl) cont).ModuleConfiguration.EditRights = title.EditButtonVisible;
						break;
					}
				}
			}
		}

		/// <summary>
		/// With ModuleConfiguration null nothing changes. Otherwise every HyperLink directly inside
		/// an item whose ID contains searchedId follows EditRights, or is hidden when the app
		/// setting disallows administration. The match is a substring test: searchedId "Edit" also
		/// matches "EditLink1".
		/// </summary>
		public static void SetDataListEditButtonsVisibility(PortalModuleControl cont, DataList list, string searchedId)
		{
			bool administrationAllowed = Functions.GetBooleanFromAppSettings("PortalAdministrationAllowed");
			if (cont.ModuleConfiguration != null)
			{
				cont.Page.Trace.Write(cont.GetType().Name + ".ModuleConfiguration.EditRights=" + cont.ModuleConfiguration.EditRights);
				foreach (DataListItem dli in list.Items)
					foreach (Control C in dli.Controls)
						if (C is WebControl && C is HyperLink)
						{
							HyperLink link = (HyperLink) C;
							if (link.ID != null && link.ID != "" && link.ID.IndexOf(searchedId) > -1)
								if (administrationAllowed) 
									link.Visible = cont.ModuleConfiguration.EditRights;
								else
									link.Visible = false;
						}
			}
		}
		#endregion
		
		#region Event Handlers
		private void Page_Load(object sender, System.EventArgs e)
		{
			portalSettings = (PortalSettings)this.Context.Items["PortalSettings"];
			portalModule = (PortalModuleControl) this.Parent;
			if(this.portalSettings.ActiveTab != null)
				this.tabId = this.portalSettings.ActiveTab.TabId;
			if(this.portalSettings.ActiveTab != null)
				this.highlightTabId = this.portalSettings.ActiveTab.HighlightTabId;
			// Reset on every request so visibility comes only from the role checks below.
			this.EditButton.Visible = false;
			this.EditButtonVisible = false;
			this.Trace.Write("Initially setting edit right to '" + this.EditButtonVisible + "'");
			this.HelpButton.Visible = false;
			if (portalModule != null && portalModule.ModuleConfiguration != null && this.Visible)
			{
				ModuleTitle.Text = ((PortalModuleControl) this.Parent).ModuleConfiguration.ModuleTitle;
				int moduleDefId = portalModule.ModuleConfiguration.ModuleDefId;
				string authEditors = portalModule.ModuleConfiguration.ModuleDefinitionAuthorizedEditorsRoles;
				// set module property settings
				if (portalModule.ModuleConfiguration != null && portalModule.ModuleConfiguration.ModuleId != -1 )
				{
					// Tab managers get the move, rename and delete buttons; the pane buttons must
					// all exist in the markup.
					if (ImageButtonDown != null && ImageButtonUp != null && ImageButtonEditModuleTitle != null && ImageButtonExtendedDelete != null && PortalSecurity.IsInRoles(portalSettings.ActiveTab.AuthorizedManagers)) 
					{
						// Up and down are pointless when the module is alone on its pane.
						if (!portalSettings.ActiveTab.IsOnlyOneModuleOnPane(portalModule.ModuleConfiguration.PaneName))
						{
							ImageButtonDown.Visible = true;
							ImageButtonUp.Visible = true;
							Separator5.Visible = true;
						}
						ImageButtonEditModuleTitle.Visible = true;
						ImageButtonExtendedDelete.Visible = true;
						Separator2.Visible = true;
						Separator3.Visible = true;
						Separator4.Visible = true;
						// check the roles attached to this module to see if the currently viewing client
						// is a member of any of these roles. If they are not, it doesn't matter if they are
						// a role assigned with expertencing this tab, then hide the edit button
						bool defRoles = PortalSecurity.IsInRoles(portalModule.ModuleConfiguration.ModuleDefinitionAuthorizedEditorsRoles);
						bool modRoles = PortalSecurity.IsInRoles(portalModule.ModuleConfiguration.AuthorizedEditRoles);
						// The settings button needs both the module definition's editor roles and
						// the module's own edit roles.
						if (ImageButtonEditRights != null)
							if (defRoles)
							{
								if (modRoles)
								{
									ImageButtonEditRights.Visible = true;
									Separator1.Visible = true;
								}
							}
					}
					// check the roles attached to this module to see if the currently viewing client
					// is a member of any of these roles. If they are not, it doesn't matter if they are
					// a role assigned with expertencing this tab, then hide the edit button
					if (PortalSecurity.IsInRoles(portalSettings.ActiveTab.AuthorizedEditors) && PortalSecurity.IsInRoles(authEditors)) 
					{
						this.Trace.Write("Testing if in '" + portalModule.ModuleConfiguration.AuthorizedEditRoles + "' role and '" + EditText + "' != null");
						// Reached only for tab editors who also hold the definition's editor
						// roles; the module's edit roles and a non-null EditText are still
						// required before the link is built.
						if (PortalSecurity.IsInRoles(portalModule.ModuleConfiguration.AuthorizedEditRoles) && EditText != null)
							this.SetEditButton();
					}
					else
					{
						this.Trace.Write("No, setting edit right to '" + this.EditButtonVisible + "'");
						// Users outside the tab or definition editor roles lose the edit link.
						this.EditButton.Visible = false;
						this.EditButtonVisible = false;
					}
				}
			}
			Trace.Write("After all edit right = '" + this.EditButtonVisible + "'");
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The control panel cell follows the application-wide setting on every request,
			// whatever Load decided.
			if (Functions.GetBooleanFromAppSettings("PortalAdministrationAllowed"))
				this.ControlPanel.Visible = true;
			else
				this.ControlPanel.Visible = false;

			
			// Re-read here so title changes made after Load are rendered.
			PortalModuleControl module = (PortalModuleControl) this.Parent;
			// The title is set again here so that changes made after Load are rendered; the page
			// (Portal.Render) encodes it.
			if (module != null && module.ModuleConfiguration != null && this.Visible)
					ModuleTitle.Text = module.ModuleConfiguration.ModuleTitle;

			ModuleSettings ms;
			string helpUrl;
			if (module.ModuleConfiguration != null)
			{
				ms = module.ModuleConfiguration;
				// Help shows only with a non-empty HelpUrl and an enabled edit link.
				if (ms.HelpUrl != null && ms.HelpUrl != "" && this.showHelp) 
				{
					HelpButton.Visible = true;
					helpUrl = ms.HelpUrl;

					HelpButton.Attributes.Add("onclick", "CreateHelpUrl('" + helpUrl + "'); return false;");
					RegisterJSForModuleHelp();
				}
			}
			
			// Clicking the text span runs ShowModuleTitle, which reveals span_ModuleTitle and
			// hides the text span only while the former is hidden.
			this.span_ModuleTitleText.Attributes.Add("onclick", "javascript:ShowModuleTitle('" + this.span_ModuleTitleText.ClientID + "', '" + this.span_ModuleTitle.ClientID + "');");
			RegisterJSForModuleTitle();
			

			// Any visible button keeps the title text shown; with none, the whole control is
			// hidden when the module is configured not to show its title.
			if (HelpButton.Visible || ImageButtonEditModuleTitle.Visible ||
				ImageButtonExtendedDelete.Visible || ImageButtonEditRights.Visible || EditButtonVisible ||
				ImageButtonDown.Visible || ImageButtonUp.Visible || this.AlwaysShowButtons)
				this.span_ModuleTitleText.Visible = true;
			else if (module != null && module.ModuleConfiguration != null && !module.ModuleConfiguration.ShowModuleTitle)
				this.Visible = false; // fix of bug in multimodules Controlpanel

			if (this.AlwaysShowButtons)
			{
				// temp changes for search results
				this.span_ModuleTitle.Visible = true; 
				this.span_ModuleTitleText.Visible = true;

				// Builds the edit link here even if the role checks in Page_Load left it hidden.
				this.SetEditButton();
			}
		}
		
		/// <summary>
		/// Makes the edit link visible and builds its URL. Example: EditUrl "/Edit.aspx", module
		/// 12, request highlightTabId=3 and tabid=5 give
		/// "/Edit.aspx?mid=12&amp;highlightTabId=3&amp;TabId=5". Also enables help for PreRender.
		/// </summary>
		private void SetEditButton()
		{
			this.EditButton.Visible = true;
			this.EditButtonVisible = true;
			if (!Functions.IsEmptyString(EditImg)) 
			{
				if (!this.IsPostBack)
					EditImg = EditImg.ToLower().Replace("~/images", Dorledex.Functions.GetCurrentImagesFolder);
				EditButton.ImageUrl = EditImg;
			} 
			else
			{
				EditButton.Text = EditText;
			}
			EditButton.ToolTip = EditText;
			EditButton.NavigateUrl = EditUrl + "?mid=" + portalModule.ModuleId.ToString();
			showHelp = true;
			// An empty highlightTabId is skipped, but tabid is appended whenever present.
			if ((this.Request.Params["highlightTabId"]) != null && (this.Request.Params["highlightTabId"]) != "")
				EditButton.NavigateUrl += "&highlightTabId=" + int.Parse(this.Request.Params["highlightTabId"]);
			if ((this.Request.Params["tabid"]) != null)
				EditButton.NavigateUrl += "&TabId=" + int.Parse(this.Request.Params["tabid"]);
			EditButton.Target = EditTarget;
			this.Trace.Write("Yes, setting edit right to '" + this.EditButtonVisible + "'");
		}

		/// <summary>
		/// Loads the pane's modules, lets TabLayout.OrderModules assign their order, and writes
		/// each order back for the current tab.
		/// </summary>
		private void ReOrderModulesOnPane(string pane)
		{
			ArrayList modulesList = ASPNetPortal.Admin.TabLayout.GetModules(pane);
			ASPNetPortal.Admin.TabLayout.OrderModules(modulesList);
			AdminDB db = new AdminDB();
			foreach (ModuleItem moduleItem in modulesList)
				db.UpdateModuleOrder(moduleItem.ModuleId, tabId, moduleItem.ModuleOrder, pane);
		}
		
		private void ImageButtonEditRights_Click(object sender, ImageClickEventArgs e)
		{
			// Opens module settings for this module, with its friendly name URL-encoded in the
			// query string.
			Response.Redirect("~/admin/ModuleSettings.aspx?tabId=" + portalSettings.ActiveTab.TabId + "&mid=" + portalModule.ModuleConfiguration.ModuleId + "&friendlyname=" + Server.UrlEncode(portalModule.ModuleConfiguration.FriendlyModuleName));
		}
		
		private void UpDown_Click(object sender, ImageClickEventArgs e)
		{
			int ModuleID = portalModule.ModuleId;
			string arrow = ((ImageButton)sender).CommandName;
			string pane = portalModule.ModuleConfiguration.PaneName;
			// Ensures that ModuleOrder is sequential before attempting to reorder it
			ReOrderModulesOnPane(pane);
			// CommandName "up" swaps the module upward; any other value swaps it downward.
			if (arrow == "up")
				admin.SwapModules(ModuleID, tabId, true, pane);
			else
				admin.SwapModules(ModuleID, tabId, false, pane);
			//refresh tab
			Response.Redirect("~/ShowTabs.aspx?highlightTabId=" + highlightTabId + "&tabid=" + tabId);
		}

		/// <summary>
		/// Swaps the label for the edit panel, prefilled with the stored title.
		/// </summary>
		private void ImageButtonEditModuleTitle_Click(object sender, ImageClickEventArgs e)
		{
			PanelEditModuleTitle.Visible = true;
			ModuleTitle.Visible = false;
			TextBoxModuleTitle.Text = portalModule.ModuleConfiguration.ModuleTitle;
		}

		private void ButtonGoBack_Click(object sender, System.EventArgs e)
		{
			PanelEditModuleTitle.Visible = false;
			ModuleTitle.Visible = true;
		}

		/// <summary>
		/// An empty title shows the error and hides the label. Otherwise the title is saved for the
		/// session's culture, the settings cache is cleared so the next request reads the new
		/// title, and the tab reloads.
		/// </summary>
		private void ButtonSaveTitle_Click(object sender, System.EventArgs e)
		{
			if (TextBoxModuleTitle.Text.Length == 0)
			{
				LabelErrorMessage.Visible = true;
				ModuleTitle.Visible = false;
			}
			else
			{
				LabelErrorMessage.Visible = false;
				admin.UpdateModuleTitle(portalModule.ModuleConfiguration.ModuleId, CulturesDB.SetCultureInfoFromSession().Name, TextBoxModuleTitle.Text);
				PortalSettings.DestroyPortalSettingsCache();
				Response.Redirect("~/ShowTabs.aspx?highlightTabId=" + highlightTabId + "&tabid=" + tabId);
			}
		}
		
		/// <summary>
		/// Deletes the module from its tab, clears the cached settings and reloads the tab page.
		/// </summary>
		protected void ImageButtonExtendedDelete_Click(object sender, ImageClickEventArgs e)
		{
			admin.DeleteModule(portalModule.ModuleConfiguration.TabId, portalModule.ModuleConfiguration.ModuleId);
			PortalSettings.DestroyPortalSettingsCache();
			Response.Redirect("~/ShowTabs.aspx?highlightTabId=" + highlightTabId + "&tabid=" + tabId);
		}
		#endregion

		#region Functions
		private void RegisterJSForModuleHelp()
		{
			string cstext = "\n<script language=\"JavaScript\">\n";
			cstext += "<!--\n";
			cstext += "function CreateHelpUrl(help_url)\n{\n";
			cstext += "  window.open(help_url, '_blank', 'directories=no, height=480, left=80, location=no, menubar=no, resizable=yes, status=no, toolbar=no, top=50, width=640');\n}\n";
			cstext += "//-->\n";
			cstext += "</script>\n";

			// The fixed key means the block is emitted once per page, however many module titles
			// register it.
			this.Parent.Page.RegisterClientScriptBlock("ModuleHelpWindow", cstext);
		}


		private void RegisterJSForModuleTitle()
		{
			string cstext = "\n<script language=\"JavaScript\">\n";
			cstext += "function ShowModuleTitle(span_ModuleTitleText, span_ModuleTitle)\n";
			cstext += "{\n";
			cstext += "var mtt = document.getElementById(span_ModuleTitleText);\n";
			cstext += "var mt = document.getElementById(span_ModuleTitle);\n";
			cstext += "if (mt.style.display == 'none')\n";
			cstext += "{\n";
			cstext += "mt.style.display = '';\n";			
			cstext += "mtt.style.display = 'none';\n";			
			cstext += "}\n";
			cstext += "}\n";
			cstext += "</script>\n";
			// Registered unconditionally by every title on each PreRender; the shared key keeps a
			// single copy.
			this.Parent.Page.RegisterClientScriptBlock("ShowModuleTitle", cstext);
		}

		#endregion

		#region Web Form Designer generated code
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before the load
			// phase.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			if (this.ImageButtonEditRights != null)
				this.ImageButtonEditRights.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonEditRights_Click);
			if (this.ImageButtonDown != null)
				this.ImageButtonDown.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			if (this.ImageButtonUp != null)
				this.ImageButtonUp.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			if (this.ImageButtonEditModuleTitle != null)
				this.ImageButtonEditModuleTitle.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonEditModuleTitle_Click);
			if (this.ImageButtonExtendedDelete != null)
				this.ImageButtonExtendedDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonExtendedDelete_Click);
			if (this.ButtonGoBack != null)
				this.ButtonGoBack.Click += new System.EventHandler(this.ButtonGoBack_Click);
			if (this.ButtonSaveTitle != null)
				this.ButtonSaveTitle.Click += new System.EventHandler(this.ButtonSaveTitle_Click);
		}

		#endregion
	}
}
