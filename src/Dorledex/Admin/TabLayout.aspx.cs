/*
 * Code-behind for an admin page that edits one portal tab: its per-culture names and titles, role
 * lists, banner, CSS class, visibility, layout type and the modules placed in up to five panes
 * shown as list boxes. Page_Load binds the form on the first GET, and the action handlers for add,
 * move, reorder, delete and layout change first persist the form through SaveTabData, then change
 * module panes and orders through AdminDB. After database writes the cached PortalSettings is
 * destroyed and reloaded into Context.Items, because GetModules reads panes from there. Most
 * handlers end with a redirect to this page carrying esc and, where there is one, pane and
 * selected, so the next GET reselects the module that was touched.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ASPNetPortal;
using ASPNetPortal.Components.WebControls;
using CheckBox = System.Web.UI.WebControls.CheckBox;
using ImageButton = System.Web.UI.WebControls.ImageButton;

namespace Dorledex.Admin
{
    /// <summary>
    /// Tab layout editor page; tabId, taken from the tabid query value, names the tab every handler
    /// writes to, while pane contents are read from the active tab of the PortalSettings stored in
    /// Context.Items.
    /// </summary>
    public class TabLayout : ASPNetPortal.Admin.AdminWebPage
    {
        protected System.Web.UI.WebControls.Label LabelTabName;
        protected System.Web.UI.WebControls.Label LabelModuleTitle;
		protected System.Web.UI.WebControls.TextBox chosenCSS;

		protected CheckBox tabVisible;

        //Authorized Roles
        protected System.Web.UI.WebControls.CheckBoxList authRoles;
        protected System.Web.UI.WebControls.CheckBoxList editRoles;
        protected System.Web.UI.WebControls.CheckBoxList adminRoles;

        protected System.Web.UI.WebControls.CheckBox showMobile;
        protected System.Web.UI.WebControls.TextBox mobileTabName;
        protected System.Web.UI.WebControls.TextBox TopBanner;

        protected System.Web.UI.WebControls.DropDownList moduleType;
        protected System.Web.UI.WebControls.TextBox moduleTitle;

        protected System.Web.UI.WebControls.ListBox topPane;
        protected System.Web.UI.WebControls.ListBox leftPane;
        protected System.Web.UI.WebControls.ListBox contentPane;
        protected System.Web.UI.WebControls.ListBox rightPane;
        protected System.Web.UI.WebControls.ListBox bottomPane;

        protected LinkButton applyBtn;
        protected LinkButton cancelBtn;
        protected LinkButton AddModuleBtn;

        /// <summary>
        /// Per-pane image buttons: Up and Down reorder within a pane through CommandName and
        /// CommandArgument, Above, Below, Left and Right move a module to another pane, and Edit
        /// opens its settings; InitializeComponent wires them.
        /// </summary>
        protected ImageButton TopUpBtn;
        protected ImageButton TopBelowBtn;
        protected ImageButton TopDownBtn;
        protected ImageButton TopEditBtn;

        protected ImageButton LeftUpBtn;
        protected ImageButton LeftAboveBtn;
        protected ImageButton LeftBelowBtn;
        protected ImageButton LeftRightBtn;
        protected ImageButton LeftDownBtn;
        protected ImageButton LeftEditBtn;

        protected ImageButton ContentUpBtn;
        protected ImageButton ContentLeftBtn;
        protected ImageButton ContentRightBtn;
        protected ImageButton ContentAboveBtn;
        protected ImageButton ContentBelowBtn;
        protected ImageButton ContentDownBtn;
        protected ImageButton ContentEditBtn;

        protected ImageButton RightUpBtn;
        protected ImageButton RightLeftBtn;
        protected ImageButton RightBelowBtn;
        protected ImageButton RightAboveBtn;
        protected ImageButton RightDownBtn;
        protected ImageButton RightEditBtn;

        protected ImageButton BottomUpBtn;
        protected ImageButton BottomAboveBtn;
        protected ImageButton BottomDownBtn;
        protected ImageButton BottomEditBtn;

        /// <summary>
        /// Wrappers around the cross-pane move buttons; BindData hides those whose direction has no
        /// pane in the current layout.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl SpanLeftAbove;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SpanLeftBelow;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SpanContentAbove;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SpanContentBelow;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SpanContentLeft;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SpanContentRight;
        protected System.Web.UI.HtmlControls.HtmlGenericControl  SpanRightAbove;
        protected System.Web.UI.HtmlControls.HtmlGenericControl  SpanRightBelow;

        protected ASPNetPortal.Components.WebControls.Button ContentDeleteBtn;
        protected ASPNetPortal.Components.WebControls.Button RightDeleteBtn;

		protected ASPNetPortal.Admin.ModuleChooser BannerLink; //Banner link can be attached to a tab
		protected System.Web.UI.WebControls.CustomValidator ModuleTypeModuleChooserCustomValidator;
        
		/// <summary>
		/// Raw esc query value; any non-empty value hides the cancel button, which is the state
		/// after the page has redirected to itself.
		/// </summary>
		string esc;

		/// <summary>
		/// Module lists per pane, filled by BindData just before the matching list box is
		/// data-bound; they stay null for panes the current layout hides.
		/// </summary>
		protected ArrayList topList;
		protected ArrayList leftList;
		protected ArrayList contentList;
		protected ArrayList rightList;
		protected ArrayList bottomList;

		protected ASPNetPortal.Components.WebControls.Button TopDeleteBtn;
		protected ASPNetPortal.Components.WebControls.Button LeftDeleteBtn;
		protected ASPNetPortal.Components.WebControls.Button BottomDeleteBtn;

		protected System.Web.UI.HtmlControls.HtmlTable topPaneTable;
		protected System.Web.UI.HtmlControls.HtmlTable leftPaneTable;
		protected System.Web.UI.HtmlControls.HtmlTable contentPaneTable;
		protected System.Web.UI.HtmlControls.HtmlTable rightPaneTable;
		protected System.Web.UI.HtmlControls.HtmlTable bottomPaneTable;

		protected System.Web.UI.WebControls.DropDownList LayoutTypeDrop;
		protected LinkButton AddExistingLB;
		protected ASPNetPortal.Admin.ModuleChooser ExistingModulechooser;
		protected System.Web.UI.HtmlControls.HtmlTableRow TRbanner;
		protected System.Web.UI.WebControls.CustomValidator ModuleTypeDropDownListCustomValidator;
		/// <summary>
		/// One row per culture, holding lblCultureName, the tabName LabelEdit, its lblEdit label
		/// and two title text boxes, all looked up by ID with FindControl.
		/// </summary>
		protected System.Web.UI.WebControls.Repeater repNames;
		/// <summary>
		/// Comma-separated ids of the modules already on the tab, closed by -2; modules 7 and 9
		/// give "7,9,-2". It is handed to ExistingModulechooser as ids to exclude.
		/// </summary>
		protected string exmids;

		/// <summary>
		/// Stays 0 when the request has no tabid; BindData then forces the ThreeVertical layout.
		/// </summary>
		private int tabId = 0;

		/// <summary>
		/// Context.Items key of the current PortalSettings; GetModules and every handler read it,
		/// and handlers replace its value after changing modules.
		/// </summary>
		const string _ItemKey_PortalSettings = "PortalSettings";

		/// <summary>
		/// Redirects to this page's own URL with esc=1 and, when given, the pane and index to
		/// reselect. Everything from an existing &amp;esc=1, and then from &amp;pane=, onward is
		/// cut off first so repeated redirects do not pile up parameters:
		/// ...?tabid=5&amp;esc=1&amp;pane=leftPane&amp;selected=2 with (topPane, 0) becomes
		/// ...?tabid=5&amp;esc=1&amp;pane=topPane&amp;selected=0. Any parameters that followed
		/// those markers are dropped as well.
		/// </summary>
		private void RedirectWithSelect(string pane, int selected) 
		{
			//get RawUrl without parameters esc, pane, selected
			string returnUrl = Request.RawUrl;
			if(returnUrl.IndexOf("&esc=1") > 0)
			{
				returnUrl = returnUrl.Substring(0, returnUrl.IndexOf("&esc=1"));
			}
			if(returnUrl.IndexOf("&pane=") > 0)
			{
				returnUrl = returnUrl.Substring(0, returnUrl.IndexOf("&pane="));
			}
			returnUrl = returnUrl + "&esc=1";
			// An empty pane or an index of -1 means there is nothing to reselect, so only esc=1 is
			// added.
			if(pane != String.Empty && selected != -1)
			{
				returnUrl = returnUrl + "&pane=" + pane + "&selected=" + selected;
			}

			Response.Redirect(returnUrl);
		}

		/// <summary>
		/// Forgets the stored referrer so the next visit to this page records a fresh one.
		/// </summary>
		private void ClearSessionStateForTabLayoutPage()
		{
			if (Session[_SessionKey_ReferrerUri] != null)
				Session.Remove(_SessionKey_ReferrerUri);
		}

        /// <summary>
        /// Maps the friendlyname query value to a module definition id for the base class's access
        /// check. Any exception while reading or resolving the name gives -1, unless
        /// Functions.IsStrict is set, in which case an exception is thrown instead.
        /// </summary>
        protected override int GetAccessModuleId()
        {
            try
            {
                string name = Request.QueryString["friendlyname"];
                name = Server.UrlDecode(name); //ASP .NET (<2.0) does not decode Query String by default

                return PortalSecurity.GetModuleDefIdByFriendlyName(name);
            }
            catch
            {
                if (Functions.IsStrict)
                    throw new Exception( "QueryString parameter \"friendlyname\" is missing." ); 
                else
                     return -1;
            }
        }

        /// <summary>
        /// No single module instance is edited on this page, so -1 is returned.
        /// </summary>
        protected override int GetModuleInstanceId()
        {
            return -1;
        }

        /// <summary>
        /// Managing roles come from the tab named by the tabid parameter; Int32.Parse throws if it
        /// is missing or not a number.
        /// </summary>
        protected override string GetTabManagingRoles()
        {
            return PortalSecurity.GetTabAuthorizedManagers(Int32.Parse(Request.Params["tabid"]));
        }

        /// <summary>
        /// On the first GET, copies each culture's tab name and two titles from the active tab into
        /// the repeater row whose lblCultureName matches that culture key; cultures without a row
        /// are skipped. On every request it then reattaches each LabelEdit to its hidden lblEdit
        /// label, because event handlers such as DeleteMechanism and AddExistingLB_Click can call
        /// BindData after Page_Load, which rebinds the repeater and drops the earlier wiring.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (!IsPostBack)
            {
                PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
                TabSettings currentTab = _portalSettings.ActiveTab;

                string currentCulName = "";
                foreach(DictionaryEntry de in currentTab.TabNames)
                {
                    currentCulName = (string)de.Key;
                    foreach(RepeaterItem ri in repNames.Items)
                        if (((Label)ri.FindControl("lblCultureName")).Text == currentCulName)
                        {
                            ((ASPNetPortal.Components.UserControls.LabelEdit)ri.FindControl("TabName")).TextBox1.Text = currentTab.TabNames[currentCulName].ToString();
                            ((System.Web.UI.WebControls.TextBox)ri.FindControl("txtTabTitle1")).Text = (string)currentTab.Titles1[currentCulName];
                            ((System.Web.UI.WebControls.TextBox)ri.FindControl("txtTabTitle2")).Text = (string)currentTab.Titles2[currentCulName];
                        }
                }
            }

            foreach (RepeaterItem ri in repNames.Items)
            {
                ((ASPNetPortal.Components.UserControls.LabelEdit)ri.FindControl("tabName")).AttachedLabel = (Label)ri.FindControl("lblEdit");
                ((Label)ri.FindControl("lblEdit")).Attributes["style"] = "display:none";
            }

            applyBtn.DataBind();
            cancelBtn.DataBind();
            AddModuleBtn.DataBind();
            if (AddExistingLB != null) AddExistingLB.DataBind();

            base.OnPreRender(e);
        }

		
		#region Page_Load event


		/// <summary>
		/// Session key for the URL the user arrived from; Apply_Click and CancelButton_Click use it
		/// to decide where to go next.
		/// </summary>
		const string _SessionKey_ReferrerUri = "__tabLayoutReferrerUri";

		/// <summary>
		/// Returns an empty string, never null, when nothing is stored, so callers can test Length.
		/// </summary>
		private string ReferrerUri
		{
			get
			{ 
				if (Session[_SessionKey_ReferrerUri] == null)
					return "";
				else
					return (string)Session[_SessionKey_ReferrerUri];
			}
			set { Session[_SessionKey_ReferrerUri] = value; }
		}
		/// <summary>
		/// Reads tabId, binds the form and records the referrer on the first GET, then restores the
		/// pane selection from the query string and computes exmids on every request.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{

			if (Request.Params["tabid"] != null)
			{
				tabId = Int32.Parse( Request.Params["tabid"] );  
			}

			// The CRM tab cannot be edited here; the request fails with an exception for it.
			if (tabId == AdminDB.CRMTabID)
				throw new Exception("CRM tab edit is not supported");


			if (this.Page.IsPostBack == false)
			{
				BindData();

				// Stored only while no referrer is in session, so later requests in the same edit,
				// such as the self-redirects after each action, do not replace the page the user
				// first came from.
				if (Request.UrlReferrer != null && Session[_SessionKey_ReferrerUri] == null)
				{ 
					string referrer = Request.UrlReferrer.AbsoluteUri;

					if (referrer.Length > 0)
						ReferrerUri = referrer;
				}
			}
			esc = Request["esc"];
			// esc is added by the self-redirects, after which the cancel button is hidden; by then
			// the handlers have already written their changes to the database.
			if (esc!="" && esc!=null)
				cancelBtn.Visible = false;
			else
				cancelBtn.Visible = true;

			//check if page was last edited in ModuleSettings
			if (IsPostBack == false && Request["pane"] != null)
			{
				// pane must be a control ID such as leftPane because it is passed to
				// Page.FindControl; a selected value outside the list's range, e.g. -2 after
				// deleting from an empty list, is ignored.
				String paneName = Request["pane"];
				//get previously selected module
				int selectedModuleIndex = Convert.ToInt32(Request["selected"]);
				ListBox selPane = (ListBox)Page.FindControl(paneName);
				if (selectedModuleIndex >= 0 && selectedModuleIndex < selPane.Items.Count)
				{
					selPane.SelectedIndex = selectedModuleIndex;
				}
			}
			
			PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
			ArrayList mods = _portalSettings.ActiveTab.Modules;
			// The closing -2 keeps the list from ending in a comma or being empty when the tab has
			// no modules.
			exmids = "";
			for(int i=0; i<mods.Count; i++)
				exmids += ((ModuleSettings)mods[i]).ModuleId + ",";
			exmids += "-2";
			if (ExistingModulechooser!=null)
				ExistingModulechooser.ExcludeMids = exmids;

			// Done on every load, postbacks included, and repeated in OnPreRender after any later
			// rebind of the repeater.
			foreach (RepeaterItem ri in repNames.Items)
			{
				((ASPNetPortal.Components.UserControls.LabelEdit)ri.FindControl("tabName")).AttachedLabel = (Label)ri.FindControl("lblEdit");
				((Label)ri.FindControl("lblEdit")).Attributes["style"] = "display:none";
			}
		}
		#endregion
		
		/// <summary>
		/// Adds a new module of the type chosen in moduleType to the default pane of the selected
		/// layout and reselects it. The chooser validator is forced valid, and the dropdown
		/// validator is set valid only when ValidateModuleNew passes, so the existing-module
		/// chooser cannot block this action. The module is created with order 999, after a pane
		/// numbered 1, 3, 5, ... by OrderModules; the refreshed pane is then renumbered and written
		/// back.
		/// </summary>
		private void AddModuleToPane_Click(Object sender, EventArgs e)
		{
			// Check whether select some existing tab module or makes new (defined by radioButtons
			//Reset "the vlidators
			ModuleTypeModuleChooserCustomValidator.IsValid =  true;
			if (ValidateModuleNew())
				ModuleTypeDropDownListCustomValidator.IsValid =  true;
			//End Reset the validators


			if (Page.IsValid)
			{
				SaveTabData();
				// which pane ?
				int layout = int.Parse (LayoutTypeDrop.SelectedValue);
				string paneName = DefaultLayoutPane(layout);
				
				ModuleItem mod = new ModuleItem();
				mod.ModuleTitle = moduleTitle.Text;

				mod.ModuleDefId =  int.Parse(moduleType.SelectedItem.Value);
				mod.ModuleOrder = 999;
				AdminDB _admindb =  new AdminDB();
				mod.ModuleId = _admindb.AddModule(tabId, mod.ModuleOrder, paneName, mod.ModuleTitle, mod.ModuleDefId, 0, "Admins", false, "All Users");
				
				// change id because of caching of moduleSettings
				PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
				// The cache must be rebuilt here, otherwise GetModules below would not see the
				// module just added.
				PortalSettings.DestroyPortalSettingsCache();
				System.Web.HttpContext.Current.Items[_ItemKey_PortalSettings] = PortalSettings.GetPortalSettings(_portalSettings.PortalId, tabId);

				ArrayList list = GetModules(paneName);
				OrderModules(list);
				
				foreach(ModuleItem m in list)
					_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, paneName);

				// The new module is last after renumbering, so index Count - 1 is reselected.
				RedirectWithSelect(paneName, list.Count - 1);
			}
		}
		/// <summary>
		/// Server-side check for the module type validator; "-1" is the placeholder that BindData
		/// inserts at the top of moduleType.
		/// </summary>
		protected void ValidateModuleInput(object sender, ServerValidateEventArgs e)
		{
			e.IsValid = moduleType.SelectedItem != null && moduleType.SelectedItem.Value != "-1";

		}
		
		
		protected void ValidateModuleInputExist(object sender, ServerValidateEventArgs e)
		{
			e.IsValid =  ValidateModuleExisting();
		}

		protected bool ValidateModuleNew()
		{
			return moduleType.SelectedItem != null && moduleType.SelectedItem.Value != "-1";
		}

		/// <summary>
		/// A ChoosedTabId of -1 means nothing has been picked in ExistingModulechooser.
		/// </summary>
		protected bool ValidateModuleExisting()
		{
			return !(ExistingModulechooser.ChoosedTabId == -1);
		}

		/// <summary>
		/// Picks the pane that receives new modules and those displaced by a layout change: topPane
		/// for TwoHorizontal and OneUpAndTwoDown, leftPane for TwoVertical and TwoUpAndOneDown, and
		/// contentPane for every other value. In each case BindData shows that pane for the layout
		/// in question.
		/// </summary>
		private string DefaultLayoutPane(int layout)
		{ 
			if (layout == (int)LayoutType.TwoHorizontal || layout == (int)LayoutType.OneUpAndTwoDown)
				return "topPane";
			if (layout == (int)LayoutType.TwoVertical || layout == (int)LayoutType.TwoUpAndOneDown )
				return "leftPane";

			return "contentPane";
		}

		
		#region UpDown_Click	
		/// <summary>
		/// Moves the selected module one place up or down within its pane; CommandName gives the
		/// direction and CommandArgument the pane ID. Orders are spaced by 2 after OrderModules, so
		/// a shift of 3 jumps exactly one neighbour: with orders 1, 3, 5 and the middle module
		/// moved down, 3 becomes 6, sorts after 5, and renumbering yields 1, 3, 5 with the two
		/// modules swapped. Moving it up turns 3 into 0, which comes before 1.
		/// </summary>
		private void UpDown_Click(Object Sender, ImageClickEventArgs E)
		{
			SaveTabData();
			string updown = ((ImageButton)Sender).CommandName;
			string paneName = ((ImageButton)Sender).CommandArgument;
			ListBox pane = (ListBox)Page.FindControl(paneName);
			ArrayList list = GetModules(paneName);
			int selected = -1;
			// With no selection nothing is changed, but the page still redirects, with nothing
			// reselected.
			if (pane.SelectedIndex != -1)
			{
				int addOrder = 0;
				if (updown == "down")
				{
					addOrder = 3;
					// At the last position going down, or the first going up, selected stays -1;
					// the shifted order (e.g. 5 becoming 8) still sorts to the same place, so
					// renumbering leaves the module where it was.
					if (pane.SelectedIndex < pane.Items.Count - 1)
					selected = pane.SelectedIndex + 1; 
				}
				else
				{
					addOrder = -3;
					if (pane.SelectedIndex > 0)
						selected = pane.SelectedIndex - 1;	
				}

				ModuleItem mod = (ModuleItem)list[pane.SelectedIndex];
				mod.ModuleOrder = mod.ModuleOrder + addOrder;
				OrderModules(list);
				
				AdminDB _admindb =  new AdminDB();
				foreach(ModuleItem m in list)
					_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, paneName);
			}

			RedirectWithSelect(paneName, selected);
		}
		#endregion
		
		#region RightLeft_Click	
		/// <summary>
		/// Moves the selected module into the pane named by the button's targetpane attribute, from
		/// the pane named by its sourcepane attribute. The module first gets order 998 in the
		/// target pane, after that pane's modules numbered 1, 3, 5, ...; the settings are then
		/// reloaded so both panes can be read again, renumbered and written back.
		/// </summary>
		private void RightLeft_Click(Object Sender, ImageClickEventArgs E)
		{
			SaveTabData();
			string sourcePaneName = ((ImageButton)Sender).Attributes["sourcepane"];
			string targetPaneName = ((ImageButton)Sender).Attributes["targetpane"];
			ListBox sourcePane = (ListBox)Page.FindControl(sourcePaneName);
			ListBox targetPane = (ListBox)Page.FindControl(targetPaneName);

			if (sourcePane.SelectedIndex != -1)
			{
				ArrayList list = GetModules(sourcePaneName);
				ModuleItem mod = (ModuleItem)list[sourcePane.SelectedIndex];
				AdminDB _admindb =  new AdminDB();
				_admindb.UpdateModuleOrder(mod.ModuleId, tabId, 998, targetPaneName);

				list.RemoveAt(sourcePane.SelectedIndex);

				// change id because of caching of moduleSettings
				PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
				PortalSettings.DestroyPortalSettingsCache();
				System.Web.HttpContext.Current.Items[_ItemKey_PortalSettings] = PortalSettings.GetPortalSettings(_portalSettings.PortalId, tabId);
				
				list = GetModules(sourcePaneName);
				OrderModules(list);
				
				foreach(ModuleItem m in list)
					_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, sourcePaneName);
				
				//gett targetpane
				ArrayList list2 = GetModules(targetPaneName);
				OrderModules(list2);
				
				foreach(ModuleItem m in list2)
					_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, targetPaneName);
				//selected switch to end of item list
				RedirectWithSelect(targetPaneName, list2.Count - 1);
			}
		}
		#endregion

		/// <summary>
		/// Saves the form and leaves for ShowTabs.aspx. Without a stored referrer it shows and
		/// highlights the last tab in DesktopTabs and clears the referrer entry; otherwise it shows
		/// the edited tab itself.
		/// </summary>
		private void Apply_Click(Object Sender, EventArgs e)
		{
			
			string paneButton = ((LinkButton)Sender).ID;
			SaveTabData();

			PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];

			// change id because of caching of moduleSettings
			PortalSettings.DestroyPortalSettingsCache();
			System.Web.HttpContext.Current.Items[_ItemKey_PortalSettings] = PortalSettings.GetPortalSettings(_portalSettings.PortalId, tabId);

			// Index of the last desktop tab, read from the settings fetched before the reload; it
			// is used only when no referrer was stored.
			int newTab = _portalSettings.DesktopTabs.Count -1;
			int highlightTabId;
			if (Request.Params["highlightTabId"] != null)
			{
				highlightTabId = int.Parse( Request.Params["highlightTabId"] );
			}
			if (ReferrerUri.Length == 0)
			{
				highlightTabId = ((TabStripDetails)_portalSettings.DesktopTabs[newTab]).TabId;
				ClearSessionStateForTabLayoutPage();
				Response.Redirect("~/ShowTabs.aspx?highlightTabId=" + highlightTabId.ToString() + "&tabid=" + highlightTabId.ToString());
			}
			else
				Response.Redirect("~/ShowTabs.aspx?highlightTabId=" + tabId.ToString() + "&tabid=" + tabId.ToString());
		}

		/// <summary>
		/// Leaves without saving the form; changes from earlier actions on this page are already in
		/// the database. It returns to the stored referrer when there is one, otherwise to the last
		/// desktop tab as Apply_Click does.
		/// </summary>
		private void CancelButton_Click(Object Sender, EventArgs e)
		{
			PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];

			int newTab = _portalSettings.DesktopTabs.Count -1;
			int highlightTabId;
			if (Request.Params["highlightTabId"] != null)
			{
				highlightTabId = int.Parse( Request.Params["highlightTabId"] );
			}

			if (ReferrerUri.Length == 0)
			{
				highlightTabId = ((TabStripDetails)_portalSettings.DesktopTabs[newTab]).TabId;
				ClearSessionStateForTabLayoutPage();
				Response.Redirect("~/ShowTabs.aspx?highlightTabId=" + highlightTabId.ToString()
					+ "&tabid=" + highlightTabId.ToString());
			}
			else
			{
				// The referrer is copied to a local and cleared before Response.Redirect, which
				// ends the request, so the clearing still takes effect.
				string referrer = ReferrerUri;
				ClearSessionStateForTabLayoutPage();
				Response.Redirect(referrer);
			}
		}

		private void TabSettings_Change(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Writes every tab-level field of the form to the database and refreshes the cached
		/// PortalSettings. The role check boxes are turned into role strings, with All Users or
		/// Admins passed as the second argument. The first repeater row's name becomes the tab's
		/// main name, then each row updates the name and both titles for its own culture. Handlers
		/// call this first so that unsaved form edits survive the redirect that follows.
		/// </summary>
		private void SaveTabData()
		{
			string tabAuthRoles = "";
			string tabEditors = "";
			string tabMngrs = "";

			tabAuthRoles = ASPNetPortal.Components.CheckBoxSupport.SetAuthorizedRoles(authRoles, "All Users");
			tabEditors = ASPNetPortal.Components.CheckBoxSupport.SetAuthorizedRoles(editRoles, "Admins");
			tabMngrs = ASPNetPortal.Components.CheckBoxSupport.SetAuthorizedRoles(adminRoles, "Admins");

			PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
			AdminDB _admindb =  new AdminDB();

			// The tab order is kept from the active tab; the layout comes from LayoutTypeDrop, so
			// a layout change is stored before LayoutTypeDrop_SelectedIndexChanged redistributes
			// the modules.
			_admindb.UpdateTab(_portalSettings.PortalId, tabId, ((ASPNetPortal.Components.UserControls.LabelEdit)repNames.Items[0].FindControl("tabName")).TextBox1.Text, _portalSettings.ActiveTab.TabOrder, tabAuthRoles, mobileTabName.Text, showMobile.Checked, tabEditors, tabMngrs, TopBanner.Text, BannerLink.Text, int.Parse(LayoutTypeDrop.SelectedValue), tabVisible.Checked, chosenCSS.Text);

			string newText = "";
			string culCode = "";
			foreach(RepeaterItem ri in repNames.Items)
			{
				newText = ((ASPNetPortal.Components.UserControls.LabelEdit)ri.FindControl("tabName")).TextBox1.Text;
				culCode = ((Label)ri.FindControl("lblCultureName")).Text;

				_admindb.UpdateTabName(tabId, culCode, newText, ((System.Web.UI.WebControls.TextBox)ri.FindControl("txtTabTitle1")).Text, ((System.Web.UI.WebControls.TextBox)ri.FindControl("txtTabTitle2")).Text);
			}
			// change id because of caching of moduleSettings
			PortalSettings.DestroyPortalSettingsCache();
			System.Web.HttpContext.Current.Items[_ItemKey_PortalSettings] = PortalSettings.GetPortalSettings(_portalSettings.PortalId, tabId);
			
		}
		
		#region EditBtn_Click
		/// <summary>
		/// Opens ModuleSettings.aspx for the selected module, whose id is the list item's value,
		/// forwarding friendlyname and a GoBackUrl that CheckAndRebuildUri builds from the current
		/// URL and the pane and selected pair; returning to that URL lets Page_Load reselect the
		/// same module. Nothing happens when no module is selected.
		/// </summary>
		private void EditBtn_Click(Object Sender, ImageClickEventArgs E)
		{
			string paneName = ((ImageButton)Sender).CommandArgument;
			ListBox pane = (ListBox)Page.FindControl(paneName);
			if (pane.SelectedIndex != -1)
			{
				int moduleId = Int32.Parse(pane.SelectedItem.Value);
				string proFile = "pane=" + paneName + "&selected=" + pane.SelectedIndex;

				string GoBackSettings = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url , proFile);
				string returnUrl = "ModuleSettings.aspx?mid=" + moduleId + "&tabid=" + tabId;
				returnUrl = returnUrl + "&friendlyname=" + Server.UrlEncode(Request.QueryString["FriendlyName"]);     
				returnUrl = returnUrl + "&GoBackUrl=" + Server.UrlEncode(GoBackSettings);
				Response.Redirect(returnUrl);
			}	
		}
		#endregion

		#region delete buttons
		/// <summary>
		/// Each pane's delete button passes its own pane ID to DeleteMechanism, which redirects
		/// afterwards.
		/// </summary>
		private void TopDeleteBtn_Click(Object Sender, EventArgs e)
		{
			string paneName = "topPane";
			DeleteMechanism(paneName);
		}

		private void LeftDeleteBtn_Click(Object Sender, EventArgs e)
		{
			string paneName = "leftPane";
			DeleteMechanism(paneName);
		}

		private void ContentDeleteBtn_Click(Object Sender, EventArgs e)
		{
			string paneName = "contentPane";
			DeleteMechanism(paneName);
		}
	
		private void RightDeleteBtn_Click(Object Sender, EventArgs e)
		{
			string paneName = "rightPane";
			DeleteMechanism(paneName);
		}
		private void BottomDeleteBtn_Click(Object Sender, EventArgs e)
		{
			string paneName = "bottomPane";
			DeleteMechanism(paneName);
		}
		#endregion
		/// <summary>
		/// Prefills the module title with the display text of the chosen type.
		/// </summary>
		private void DropDownListModuleType_SelectedIndexChange(Object Sender, EventArgs e) 
		{
			moduleTitle.Text = moduleType.SelectedItem.Text;
		}

		//Delete Mechanism with edit For deleting correctly modules as Configure
		private void DeleteMechanism(string pane) 
		{
			DeleteMechanism(pane,true);
		}
		/// <summary>
		/// Deletes the selected module from the tab when its id is not negative, saves the form,
		/// then either redirects or rebinds. The reselected index steps back when the last item was
		/// removed: with three items and index 2 deleted, index 1 is selected; deleting the only
		/// item gives -1, which reselects nothing. With nothing selected in an empty list the index
		/// becomes -2, which Page_Load's range check ignores.
		/// </summary>
		private void DeleteMechanism(string pane, bool redirect) 
		{
			ListBox paneList = (ListBox)Page.FindControl(pane);
			ArrayList list = GetModules(pane);
			if (paneList.SelectedIndex != -1)
			{
				ModuleItem mod = (ModuleItem)list[paneList.SelectedIndex];
				if (mod.ModuleId > -1)
				{
					AdminDB _admindb =  new AdminDB();
					_admindb.DeleteModule(tabId, mod.ModuleId);
				}
			}
			// SaveTabData also reloads PortalSettings, so BindData or the next request no longer
			// sees the deleted module.
			SaveTabData();
			if (redirect)
			{
				if (paneList.Items.Count == paneList.SelectedIndex + 1)
					RedirectWithSelect(pane, paneList.SelectedIndex - 1);
				else
					RedirectWithSelect(pane, paneList.SelectedIndex);
			}
			else
				BindData();
		}
		
		/// <summary>
		/// Hides a pane through its surrounding table, whose ID is the pane name plus Table, e.g.
		/// leftPane gives leftPaneTable.
		/// </summary>
		private void HidePane(string paneName)
		{
		 	HtmlTable pane = ((HtmlTable)Page.FindControl(paneName + "Table"));
			pane.Visible = false;
		}
		
		#region Bind Data
		/// <summary>
		/// Fills the form from the active tab: simple fields, the selected layout, pane visibility
		/// and move-button targets, the three role lists, module type choices, the pane list boxes
		/// and the culture repeater. The layout switch records which panes exist; afterwards each
		/// existing pane is loaded and bound, and the Above and Below spans of the side panes are
		/// hidden when there is no top or bottom pane to move into.
		/// </summary>
		private void BindData()
		{

			bool top = false, left = false, content = false, right = false, bottom = false;
			PortalSettings  _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
			TabSettings tabSettings = _portalSettings.ActiveTab;

			tabVisible.Checked = tabSettings.Visible;
			mobileTabName.Text = tabSettings.MobileTabName;
			showMobile.Checked = tabSettings.ShowMobile;
			TopBanner.Text = tabSettings.TopBanner;
			
			BannerLink.Text = tabSettings.BannerLink;

			chosenCSS.Text = tabSettings.CssClass;
			
			//nastaveni defaultove velikosti pro novy tabulek
				if(tabId == 0){
					// This also preselects ThreeVertical in LayoutTypeDrop below, from which
					// SaveTabData later takes the layout.
					tabSettings.Layout = (int)LayoutType.ThreeVertical;
				}
			if (!Page.IsPostBack)
			{
				// Preselected only on the first GET so a postback keeps the user's choice; a
				// layout value with no matching item selects nothing.
				ListItem li = LayoutTypeDrop.Items.FindByValue(tabSettings.Layout.ToString());
				if (li != null)
					li.Selected = true;
			}

			// Each case sets the flags for the panes the layout shows, hides the other pane
			// tables, points the move buttons' targetPane attributes at the adjacent pane and
			// hides some buttons and spans that have no pane to move to. A layout value matching
			// no case leaves every pane table visible but binds none of them.
			switch (tabSettings.Layout)
			{
				case (int)LayoutType.OneSection:
					content = true;
					HidePane("topPane");
					HidePane("leftPane");
					HidePane("rightPane");
					HidePane("bottomPane");
					//these arrows dont apply
					ContentLeftBtn.Visible = false;
					ContentRightBtn.Visible = false;
					break;
				case (int)LayoutType.TwoHorizontal:
					top = true;
					bottom = true;
					HidePane("leftPane");
					HidePane("contentPane");
					HidePane("rightPane");	
					TopBelowBtn.Attributes["targetPane"] = "bottomPane";
					TopBelowBtn.AlternateText = "Přesunout vybraný modul do dolní části stránky";
					BottomAboveBtn.Attributes["targetPane"] = "topPane";
					BottomAboveBtn.AlternateText = "Přesunout vybraný modul do horní části stránky";
					break;
				case (int)LayoutType.TwoVertical:
					left = true;
					right = true;
					HidePane("topPane");
					HidePane("contentPane");
					HidePane("bottomPane");		
					LeftRightBtn.Attributes["targetPane"] = "rightPane"; 
					RightLeftBtn.Attributes["targetPane"] = "leftPane"; 
					LeftRightBtn.AlternateText = "Přesunout vybraný modul do pravé části stránky";
					RightLeftBtn.AlternateText = "Přesunout vybraný modul do levé části stránky";
					break;
				case (int)LayoutType.ThreeUpAndOneDown:
					left = true;
					content = true;
					right = true;
					bottom = true; 		
					HidePane("topPane");
					LeftRightBtn.Attributes["targetPane"] = "contentPane"; 
					RightLeftBtn.Attributes["targetPane"] = "contentPane";
					ContentBelowBtn.Attributes["targetPane"] = "bottomPane"; 
					BottomAboveBtn.Attributes["targetPane"] = "contentPane";
					SpanContentAbove.Visible = false;
					break;		
				case (int)LayoutType.LeftThinRightThick:
					left = true;
					content = true;
					HidePane("topPane");
					HidePane("rightPane");
					HidePane("bottomPane");
					LeftRightBtn.Attributes["targetPane"] = "contentPane"; 
					ContentLeftBtn.Attributes["targetPane"] = "leftPane";
					ContentRightBtn.Visible = false;
					SpanContentRight.Visible = false;
					break;			
				case (int)LayoutType.OneUpAndTwoDown:
					top = true;
					left = true;
					right = true;			
					HidePane("contentPane");
					HidePane("bottomPane");
					TopBelowBtn.Attributes["targetPane"] = "leftPane";
					LeftRightBtn.Attributes["targetPane"] = "rightPane"; 
					RightLeftBtn.Attributes["targetPane"] = "leftPane";
					RightAboveBtn.Attributes["targetPane"] = "topPane";
					TopBelowBtn.AlternateText = "Přesunout vybraný modul do levé části stránky";
					RightLeftBtn.AlternateText = "Přesunout vybraný modul do levé části stránky";
					LeftRightBtn.AlternateText = "Přesunout vybraný modul do pravé části stránky";
					break;		
				case (int)LayoutType.TwoUpAndOneDown:
					left = true;
					right = true;
					bottom = true; 		
					HidePane("topPane");
					HidePane("contentPane");
					LeftRightBtn.Attributes["targetPane"] = "rightPane"; 
					RightLeftBtn.Attributes["targetPane"] = "leftPane";
					BottomAboveBtn.Attributes["targetPane"] = "leftPane"; 
					RightBelowBtn.Attributes["targetPane"] = "bottomPane";
					RightLeftBtn.AlternateText = "Přesunout vybraný modul do levé části stránky";
					LeftRightBtn.AlternateText = "Přesunout vybraný modul do pravé části stránky";
					BottomAboveBtn.AlternateText = "Přesunout vybraný modul do levé části stránky";
					break;	
				case (int) LayoutType.ThreeHorizontal:
					top = true;
					content = true;
					bottom = true;			
					HidePane("leftPane");
					HidePane("rightPane");
					TopBelowBtn.Attributes["targetPane"] = "contentPane";
					ContentAboveBtn.Attributes["targetPane"] = "topPane";
					ContentBelowBtn.Attributes["targetPane"] = "bottomPane";
					BottomAboveBtn.Attributes["targetPane"] = "contentPane";
					SpanContentLeft.Visible = false;
					SpanContentRight.Visible = false;
					break;
					
				case (int) LayoutType.ThreeVertical:
					left = true;
					content = true;
					right = true;			
					HidePane("topPane");
					HidePane("bottomPane");
					LeftRightBtn.Attributes["targetPane"] = "contentPane"; 
					RightLeftBtn.Attributes["targetPane"] = "contentPane";
					SpanContentAbove.Visible = false;
					SpanContentBelow.Visible = false;
					break;
			}

			

			
			// nastaveni roli :
			AdminDB _admindb  = new AdminDB();
			// Each role list is prepared by SetAuthRolesCheckboxes and then checked by
			// CheckAdminRoles from the tab's viewers, editors and managers respectively.
			ASPNetPortal.Components.CheckBoxSupport.SetAuthRolesCheckboxes(authRoles);
			ASPNetPortal.Components.CheckBoxSupport.CheckAdminRoles(tabSettings.AuthorizedRoles, authRoles);
			ASPNetPortal.Components.CheckBoxSupport.SetAuthRolesCheckboxes(editRoles);
			ASPNetPortal.Components.CheckBoxSupport.CheckAdminRoles(PortalSecurity.GetTabAuthorizedEditors(tabSettings.TabId), editRoles);
			ASPNetPortal.Components.CheckBoxSupport.SetAuthRolesCheckboxes(adminRoles);
			ASPNetPortal.Components.CheckBoxSupport.CheckAdminRoles(PortalSecurity.GetTabAuthorizedManagers(tabSettings.TabId), adminRoles);

			moduleType.DataSource = _admindb.GetModuleDefinitions( _portalSettings.PortalId );
			moduleType.DataBind();
			// Placeholder entry with value -1; ValidateModuleNew and ValidateModuleInput reject
			// it.
			moduleType.Items.Insert(0, new ListItem(">> vyberte <<","-1"));
	
			if (top)
			{
				// Pane names here are capitalised while the list box IDs are not; GetModules
				// compares them case-insensitively, so both spellings match.
				topList = GetModules("TopPane");
				topPane.DataBind();
			}
			if (left)
			{					
				leftList = GetModules("LeftPane");
				leftPane.DataBind();
				if (!top)
					SpanLeftAbove.Visible = false;
				if (!bottom)
					SpanLeftBelow.Visible = false;
			}
			if (content)
			{
				contentList = GetModules("ContentPane");
				contentPane.DataBind();
				if (!top)
					SpanContentAbove.Visible = false;
				if (!bottom)
					SpanContentBelow.Visible = false;
			}
			if (right)
			{
				rightList = GetModules("RightPane");
				rightPane.DataBind();
				if (!top)
					SpanRightAbove.Visible = false;
				if (!bottom)
					SpanRightBelow.Visible = false;
			}
			if (bottom)
			{
				bottomList = GetModules("BottomPane");
				bottomPane.DataBind();
			}

			CulturesDB _cdb = new CulturesDB();
			// Binding the repeater recreates its rows, which is why OnPreRender, running later,
			// fills them on the first GET and rewires their labels.
			repNames.DataSource = _cdb.GetCultures();
			repNames.DataBind();
		}
		
		/// <summary>
		/// Returns new ModuleItem objects for the active tab's modules whose pane name matches
		/// case-insensitively, in the order the tab lists them. Changing ModuleOrder on them alters
		/// nothing until it is written through AdminDB. Because it reads HttpContext.Current.Items,
		/// it sees whatever settings were last stored there, which is why handlers reload them
		/// after database writes.
		/// </summary>
		public static ArrayList GetModules(string pane)
		{
			PortalSettings  _portalSettings = (PortalSettings)HttpContext.Current.Items[_ItemKey_PortalSettings];
			ArrayList mods = new ArrayList();
			
			foreach(ModuleSettings mod in _portalSettings.ActiveTab.Modules)
				if (mod.PaneName.ToLower() == pane.ToLower())
			{
				ModuleItem item = new ModuleItem();
				item.ModuleTitle = mod.ModuleTitle;
				item.ModuleId = mod.ModuleId;
				item.ModuleDefId = mod.ModuleDefId;
				item.ModuleOrder = mod.ModuleOrder;
				mods.Add(item);			
			}
			return mods;
		}

		/// <summary>
		/// Sorts with ArrayList.Sort, which uses ModuleItem's IComparable implementation, then
		/// renumbers by position as 1, 3, 5, ...; the gaps of 2 are what let UpDown_Click pass one
		/// neighbour with a shift of 3, and a pane of fewer than 499 modules keeps every order
		/// below 998 and 999.
		/// </summary>
		public static void OrderModules(ArrayList list)
		{
			int order = 1;
			list.Sort();
			foreach(ModuleItem i in list)
			{
				i.ModuleOrder = order;
				order += 2;
			}
		}
		#endregion
		#region Web Form Designer generated code
		/// <summary>
		/// Hooks Page_Init from the constructor so that InitializeComponent wires all the event
		/// handlers before Load.
		/// </summary>
		public TabLayout()
		{
			Page.Init += new EventHandler(Page_Init);
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		LayoutTypeDrop.SelectedIndexChanged += new EventHandler(LayoutTypeDrop_SelectedIndexChanged);
		authRoles.SelectedIndexChanged +=  new EventHandler(this.TabSettings_Change);
		moduleType.SelectedIndexChanged += new System.EventHandler(this.DropDownListModuleType_SelectedIndexChange); 	
		AddModuleBtn.Click += new EventHandler(this.AddModuleToPane_Click);
		AddExistingLB.Click += new EventHandler(AddExistingLB_Click);
		TopUpBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		TopBelowBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		TopDownBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		TopEditBtn.Click += new ImageClickEventHandler(this.EditBtn_Click);
		TopDeleteBtn.ServerClick += new EventHandler(this.TopDeleteBtn_Click);
		LeftUpBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		LeftAboveBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		LeftRightBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		LeftBelowBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		LeftDownBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		LeftEditBtn.Click += new ImageClickEventHandler(this.EditBtn_Click);
		LeftDeleteBtn.ServerClick += new EventHandler(this.LeftDeleteBtn_Click);
		ContentUpBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		ContentAboveBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		ContentLeftBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		ContentRightBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		ContentBelowBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		ContentDownBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		ContentEditBtn.Click += new ImageClickEventHandler(this.EditBtn_Click);
		ContentDeleteBtn.ServerClick += new EventHandler(this.ContentDeleteBtn_Click);
		RightUpBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		RightAboveBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		RightLeftBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		RightBelowBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		RightDownBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		RightEditBtn.Click += new ImageClickEventHandler(this.EditBtn_Click);
		RightDeleteBtn.ServerClick += new EventHandler(this.RightDeleteBtn_Click);
		BottomUpBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		BottomAboveBtn.Click += new ImageClickEventHandler(this.RightLeft_Click);
		BottomDownBtn.Click += new ImageClickEventHandler(this.UpDown_Click);
		BottomEditBtn.Click += new ImageClickEventHandler(this.EditBtn_Click);
		BottomDeleteBtn.ServerClick += new EventHandler(this.BottomDeleteBtn_Click);
		applyBtn.Click += new EventHandler(this.Apply_Click);
		cancelBtn.Click += new System.EventHandler(CancelButton_Click);
		this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		
		
		private void DeleteModule(string pane)
		{
			ArrayList list = GetModules(pane);
			for(int i=0; i<list.Count; i++)
			{
				ModuleItem mod = (ModuleItem)list[i];
				if (mod.ModuleId > -1)
				{
					AdminDB _admindb =  new AdminDB();
					_admindb.DeleteModule(tabId, mod.ModuleId);
				}
			}
		}
		
		/// <summary>
		/// Appends every module of srcList to destList, continuing destList's numbering in steps of
		/// 2 after its last element, then empties srcList; destination orders 1, 3 and two source
		/// modules give the latter 5 and 7. The last element holds the highest order only after
		/// destList has been through OrderModules, as LayoutTypeDrop_SelectedIndexChanged ensures.
		/// </summary>
		private void MoveModules(ArrayList srcList, ArrayList destList)
		{
			int order = 1;
			if (destList.Count > 0)
				order = ((ModuleItem)destList[destList.Count - 1]).ModuleOrder + 2;
			foreach(ModuleItem m in srcList)
			{
				m.ModuleOrder = order;
				destList.Add(m);
				order += 2;
			}
			srcList.Clear();
		}
		
		/// <summary>
		/// Applies a new layout: saves the form, including the new layout value, renumbers all five
		/// panes, then moves the modules of the panes the new layout does not show into its default
		/// pane, after that pane's own modules. Switching to OneSection with content at 1, 3 and
		/// one left module puts the left module at 5 in ContentPane. All five lists are written
		/// back, moved modules under the default pane's name because they now sit in its list, and
		/// emptied lists write nothing; a redirect then reloads the page.
		/// </summary>
		private void LayoutTypeDrop_SelectedIndexChanged(Object Sender, EventArgs e)
		{
			SaveTabData();

			ArrayList topList = GetModules("TopPane");
			OrderModules(topList);
			ArrayList leftList = GetModules("LeftPane");
			OrderModules(leftList);
			ArrayList contentList = GetModules("ContentPane");
			OrderModules(contentList);
			ArrayList rightList = GetModules("RightPane");
			OrderModules(rightList);
			ArrayList bottomList = GetModules("BottomPane");
			OrderModules(bottomList);

			LayoutType layout = (LayoutType) int.Parse (LayoutTypeDrop.SelectedValue);
			string defaultPane = DefaultLayoutPane((int)layout);
			ArrayList defaultList = null;
			switch (defaultPane)
			{
				case "topPane":
					defaultList = topList;
					break;
				case "leftPane":
					defaultList = leftList;
					break;
				case "contentPane":
					defaultList = contentList;
					break;
				case "rightPane":
					defaultList = rightList;
					break;
				case "bottomPane":
					defaultList = bottomList;
					break;
			}
			switch (layout)
			{
				case LayoutType.OneSection:
					MoveModules(topList, defaultList);
					MoveModules(leftList, defaultList);
					MoveModules(rightList, defaultList);
					MoveModules(bottomList, defaultList);
					break;
				case LayoutType.TwoHorizontal:
					MoveModules(leftList, defaultList);
					MoveModules(contentList, defaultList);
					MoveModules(rightList, defaultList);
					break;
				case LayoutType.TwoVertical:
					MoveModules(topList, defaultList);
					MoveModules(contentList, defaultList);
					MoveModules(bottomList, defaultList);
					break;
				case LayoutType.ThreeUpAndOneDown:
					MoveModules(topList, defaultList);
					break;
				case LayoutType.LeftThinRightThick:
					MoveModules(topList, defaultList);
					MoveModules(rightList, defaultList);
					MoveModules(bottomList, defaultList);
					break;
				case LayoutType.OneUpAndTwoDown:
					MoveModules(contentList, defaultList);
					MoveModules(bottomList, defaultList);
					break;
				case LayoutType.TwoUpAndOneDown:
					MoveModules(topList, defaultList);
					MoveModules(contentList, defaultList);
					break;
				case LayoutType.ThreeHorizontal:
					MoveModules(leftList, defaultList);
					MoveModules(rightList, defaultList);
					break;
				case LayoutType.ThreeVertical:
					MoveModules(topList, defaultList);
					MoveModules(bottomList, defaultList);
					break;
				default:
					break;
			}
			AdminDB _admindb =  new AdminDB();
			foreach(ModuleItem m in topList)
				_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, "TopPane");
			foreach(ModuleItem m in leftList)
				_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, "LeftPane");
			foreach(ModuleItem m in contentList)
				_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, "ContentPane");
			foreach(ModuleItem m in rightList)
				_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, "RightPane");
			foreach(ModuleItem m in bottomList)
				_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, "BottomPane");
			
			PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
			// change id because of caching of moduleSettings
			PortalSettings.DestroyPortalSettingsCache();
			System.Web.HttpContext.Current.Items[_ItemKey_PortalSettings] = PortalSettings.GetPortalSettings(_portalSettings.PortalId, tabId);
		
			// Only esc=1 is added, so no module is reselected after a layout change.
			Response.Redirect(Request.RawUrl + "&esc=1");
		}

		/// <summary>
		/// Puts a module that already exists onto this tab, in the default pane of the selected
		/// layout. Validators are reset opposite to AddModuleToPane_Click, so only the chooser can
		/// block this action. ExistingModulechooser.ChoosedTabId serves as the module id. If the
		/// module is already on the tab the chooser is cleared and the page reloads unchanged;
		/// otherwise it is linked with order 999, the settings are reloaded, the pane is renumbered
		/// and the module is reselected at its end. An empty chooser value only rebinds the form.
		/// </summary>
		private void AddExistingLB_Click(Object Sender, EventArgs e)
		{
			//Set Validators 
			ModuleTypeDropDownListCustomValidator.IsValid =  true;
			if (ValidateModuleExisting())
				ModuleTypeModuleChooserCustomValidator.IsValid =  true;
			//End Reset the validators


			if (Page.IsValid)
			{
				SaveTabData();

				int layout = int.Parse (LayoutTypeDrop.SelectedValue);
				string paneName = DefaultLayoutPane(layout);

				string modNameStr = ExistingModulechooser.Value;
				if ( modNameStr != null && modNameStr != "" )
				{
					int modid = ExistingModulechooser.ChoosedTabId;

					PortalSettings _portalSettings = (PortalSettings)Context.Items[_ItemKey_PortalSettings];
					ArrayList mods = _portalSettings.ActiveTab.Modules;
					bool found = false;
					for(int i=0; i<mods.Count; i++)
						if (((ModuleSettings)mods[i]).ModuleId == modid)
							found = true;


					if (found)
					{
						ExistingModulechooser.Text = "";
						Response.Redirect(Request.RawUrl + "&esc=1");
					}
					else
					{
						AdminDB _admindb =  new AdminDB();

						_admindb.AddModuleOnTab(tabId, modid,0);
						_admindb.UpdateModuleOrder(modid, tabId, 999, paneName);
               
						// change id because of caching of moduleSettings
						PortalSettings.DestroyPortalSettingsCache();
						System.Web.HttpContext.Current.Items[_ItemKey_PortalSettings] = PortalSettings.GetPortalSettings(_portalSettings.PortalId, tabId);

						ArrayList list = GetModules(paneName);
						OrderModules(list);
				
						foreach(ModuleItem m in list)
							_admindb.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, paneName);

						RedirectWithSelect(paneName, list.Count - 1);
					}

				}
				else
				{
					//just rebinddata
					BindData();
				}
			} 
		}
		/// <summary>
		/// Layout codes stored with the tab and used as LayoutTypeDrop values; OneSection is 1 and
		/// the others follow in order, up to ThreeVertical at 9.
		/// </summary>
		public enum LayoutType
		{
			OneSection = 1, TwoHorizontal, TwoVertical, ThreeUpAndOneDown, 
				LeftThinRightThick, OneUpAndTwoDown, TwoUpAndOneDown, ThreeHorizontal, ThreeVertical
		}
	}
}
