/*
 * Code-behind for an admin page that edits one portal tab: its names and titles per culture,
 * banner image, layout, CSS, visibility, role lists, and which modules sit in which pane and in
 * what order. Page_Load reads the tab id, binds the form from the PortalSettings in Context.Items
 * on a first load, and restores a list box selection passed back in the query string. Most buttons
 * call SaveTabData first, so unsaved form edits are written before anything else. They then change
 * module rows through AdminDB, reload PortalSettings, renumber the affected panes and redirect
 * back through RedirectWithSelect. Module orders are kept as odd numbers 1, 3, 5… so that a step
 * of 3 or a parked value of 998 or 999 lands between or after neighbours before renumbering.
 */
using obout_ASPTreeView_2_NET;
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;



namespace ASPNetPortal.Admin
{
	/// <summary>
	/// Summary description for TabLayout.
	/// </summary>
	public partial class TabLayout : AdminWebPage
	{
		#region Controls


		/// <summary>
		/// Page_Init gives this control the chosenCSS text box as its FieldWithUrl, when the
		/// control is present.
		/// </summary>
		protected ListOfUnusedModules listCss;
		/// <summary>
		/// Filled from the "tabid" request parameter in Page_Load and used as the tab key in every
		/// AdminDB call; 0 is treated as the root tab in BindData.
		/// </summary>
		public int tabId = 0;
		/// <summary>
		/// Stays -1 unless "chosenMenuItem" is in the request; Apply_Click passes it on to
		/// ShowPage.aspx only when it is not -1.
		/// </summary>
		private int choosedMenuItem = -1;
		protected Label LabelTabName;
		protected Label LabelModuleTitle;
		protected TextBox chosenCSS;
		protected CheckBox tabVisible;
		protected CheckBoxList authRoles;
		protected CheckBoxList editRoles;
		protected CheckBoxList adminRoles;
		protected TextBox TopBanner;
		protected DropDownList moduleType;
		protected TextBox moduleTitle;
		protected TextBox txtBanner;
		protected ListBox topPane;
		protected ListBox leftPane;
		protected ListBox contentPane;
		protected ListBox rightPane;
		protected ListBox bottomPane;
		protected DropDownList lbBanner;
		protected LinkButton applyBtn;
		protected LinkButton cancelBtn;
		protected LinkButton AddModuleBtn;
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
		protected HtmlGenericControl SpanLeftAbove;
		protected HtmlGenericControl SpanLeftBelow;
		protected HtmlGenericControl SpanContentAbove;
		protected HtmlGenericControl SpanContentBelow;
		protected HtmlGenericControl SpanContentLeft;
		protected HtmlGenericControl SpanContentRight;
		protected HtmlGenericControl SpanRightAbove;
		protected HtmlGenericControl SpanRightBelow;
		protected HtmlImage obrazek;
		protected ASPNetPortal.Components.WebControls.Button ContentDeleteBtn;
		protected ASPNetPortal.Components.WebControls.Button RightDeleteBtn;
		protected ModuleChooser BannerLink;
		/// <summary>
		/// Raw "esc" request value; any non-empty value hides the cancel button.
		/// </summary>
		private string esc;
		/// <summary>
		/// Pane module lists filled by BindData through GetModules, only for panes whose show flag
		/// is set.
		/// </summary>
		protected ArrayList topList;
		protected ArrayList leftList;
		protected ArrayList contentList;
		protected ArrayList rightList;
		protected ArrayList bottomList;
		
		protected ASPNetPortal.Components.WebControls.Button TopDeleteBtn;
		protected ASPNetPortal.Components.WebControls.Button LeftDeleteBtn;
		protected ASPNetPortal.Components.WebControls.Button BottomDeleteBtn;
		protected HtmlTable topPaneTable;
		protected HtmlTable leftPaneTable;
		protected HtmlTable contentPaneTable;
		protected HtmlTable rightPaneTable;
		protected HtmlTable bottomPaneTable;
		protected DropDownList LayoutTypeDrop;
		protected LinkButton AddExistingLB;
		protected ModuleChooser ExistingModulechooser;
		protected HtmlTableRow TRbanner;
		protected CustomValidator ModuleTypeDropDownListCustomValidator;
		protected CustomValidator ModuleTypeModuleChooserCustomValidator;
		protected Repeater repNames;
		/// <summary>
		/// Comma-separated ids of the modules already on the tab, passed to ExistingModulechooser
		/// as ids to exclude.
		/// </summary>
		protected string exmids;

#endregion

		#region Layout Constants
		/// <summary>
		/// Values start at 1 so that LayoutTypeDrop.SelectedIndex + 1 maps a drop-down position to
		/// a layout, and Layout - 1 maps back.
		/// </summary>
		public enum LayoutType 
		{
			HomePage1		= 1,
			HomePage2		= 2,
			InfoPage1		= 3,
			InfoPage2		= 4,
			InfoPage3		= 5
		}
		#endregion

		/// <summary>
		/// This method redirects Page to this page with sent parameters
		/// </summary>
		/// <param name="pane">pane to select</param>
		/// <param name="selected">list box index to select</param>
		private void RedirectWithSelect(string pane, int selected)
		{

			// Starts from the raw URL so the existing query string, including tabid, is kept.
			string url = Request.RawUrl;

			// Everything from the first "&esc=1" or "&pane=" onward is cut off, so repeated
			// redirects do not pile up parameters. For example,
			// "...?tabid=5&esc=1&pane=contentPane&selected=2" is cut back to "...?tabid=5".
			if (url.IndexOf("&esc=1") > 0)
				url = url.Substring(0, url.IndexOf("&esc=1"));

			if (url.IndexOf("&pane=") > 0)
				url = url.Substring(0, url.IndexOf("&pane="));

			// esc=1 is always added, so after any of these redirects Page_Load hides the cancel
			// button.
			url += "&esc=1";

			// With no pane or with -1, no selection is sent. Any other value, even a negative one
			// such as -2, is sent, and Page_Load's bounds check then ignores out-of-range values.
			if (pane != String.Empty && selected != -1)
				url += "&pane=" + pane + "&selected=" + selected;

			// Response.Redirect without a second argument ends the current response, so no code
			// after a call to this method runs.
			Response.Redirect(url);

		}

		/// <summary>
		/// Resolves the module definition from the URL-decoded "friendlyname" query value. Any
		/// exception in the lookup is turned into an error when Functions.IsStrict is set, and into
		/// -1 otherwise.
		/// </summary>
		protected override int GetAccessModuleId()
		{

			string friendlyName;

			try
			{
				friendlyName = Request.QueryString["friendlyname"];
				friendlyName = Server.UrlDecode(friendlyName);

				return Dorledex.PortalSecurity.GetModuleDefIdByFriendlyName(friendlyName);
			}
			catch
			{
				if (Dorledex.Functions.IsStrict)
					throw new Exception("QueryString parameter \"friendlyname\" is missing.");
				return -1;
			}


		}
		protected override int GetModuleInstanceId()
		{
			return -1;
		}

		/// <summary>
		/// Int32.Parse on the "tabid" parameter throws if it is absent or not a number; there is no
		/// fallback here.
		/// </summary>
		protected override string GetTabManagingRoles()
		{
			return Dorledex.PortalSecurity.GetTabAuthorizedManagers(Int32.Parse(Request.Params["tabid"]));
		}

		/// <summary>
		/// Performs additional data binding done every time the
		/// this.DataBind() method is called
		/// </summary>
		protected override void OnPreRender(EventArgs e) 
		{
			// Only on a first load are the per-culture name and title boxes filled. On a postback
			// they keep what the user typed.
			if (!IsPostBack) 
			{
				PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"];
				TabSettings tConfig = _settings.ActiveTab;
				
				string name = "";
			
				foreach (System.Collections.DictionaryEntry tabName in tConfig.TabNames) 
				{
					name = (string) tabName.Key;
				

					// Each repeater row carries its culture in lblCultureName; a row gets values
					// only when that label matches a key of tConfig.TabNames.
					foreach(RepeaterItem ri in repNames.Items) 
					{
						if (((Label) ri.FindControl("lblCultureName")).Text == name) 
						{
							((Components.UserControls.LabelEdit) ri.FindControl("TabName")).TextBox1.Text  = tConfig.TabNames[name].ToString();

							TextBox txtTabTitle1 = (TextBox) ri.FindControl("txtTabTitle1");
							txtTabTitle1.Text= (string) tConfig.Titles1[name];

							TextBox txtTabTitle2 = (TextBox) ri.FindControl("txtTabTitle2");
							txtTabTitle2.Text= (string) tConfig.Titles2[name];

							
						}
					}
				}

			}


			// Runs on every request and repeats the same step in Page_Load, so each LabelEdit is
			// linked to its lblEdit label and that label starts hidden.
			foreach(RepeaterItem ri in repNames.Items) 
			{
				((Components.UserControls.LabelEdit) ri.FindControl("tabName")).AttachedLabel = (Label) ri.FindControl("lblEdit");
				((Label) ri.FindControl("lblEdit")).Attributes["style"] = "display:none";
			}


			base.OnPreRender(e);

		}
	
		#region Page Level Event Handlers

        private void Page_Load(object sender, System.EventArgs e) 
		{
			// Client-side only: if the preview image fails to load, its alt text is replaced with
			// a fixed message.
			obrazek.Attributes["onerror"] = "this.alt='obrázek není k dispozici'";
			// When the banner drop-down changes, browser script copies the selected option's
			// value, a full URL, into the preview image src without a postback.
			lbBanner.Attributes["onchange"] = "document.all['" + obrazek.ClientID + "'].src=this.options[this.selectedIndex].value;document.all['" + obrazek.ClientID + "'].alt=''";


		
			// Int32.Parse throws on a non-numeric tabid or chosenMenuItem; a missing one leaves
			// the default (0 or -1).
			if (Request.Params["tabid"] != null )
				tabId = Int32.Parse(Request.Params["tabid"]);
			
			if (Request.Params["chosenMenuItem"] != null ) 
				choosedMenuItem = Int32.Parse(Request.Params["chosenMenuItem"]);
			

			if (!Page.IsPostBack) 
			{
				BindData();
			} 
			else 
			{
				// On a postback the preview is taken from the current drop-down selection, because
				// the client-side change to its src is not posted back.
				if (lbBanner != null && lbBanner.SelectedItem != null) 
				{
					obrazek.Src = lbBanner.SelectedItem.Value;	
				}
				obrazek.Alt = "";
			}

			// Disable menu items if we are in browse mode
			esc = Request["esc"];
			// Redirects from RedirectWithSelect always add esc=1, so the cancel button is shown
			// only on the first entry into the page.
			if( esc != "" && esc != null )
			{
				cancelBtn.Visible = false;
			}
			else
			{
				cancelBtn.Visible = true;
			}


			// ********
			// The following functionality does an OnClick event for a request
			// to do an Up, Down, Edit, or Delete button.
			if( !IsPostBack )
			{
				// Is this this the result of an up, down, or edit postback?
				if( Request["pane"] != null )
				{
					string pane = Request["pane"];
					int selected = Convert.ToInt32( Request["selected"] );

					// Select the appropriate Module
					ListBox selectedPaneList = (ListBox) this.Page.FindControl(pane);
					// The "pane" value is used as a control ID, for example "contentPane", and
					// "selected" is applied only when it is a valid index. That is how a selection
					// survives the redirect after up, down, move or delete.
					if( selected >= 0 && selected < selectedPaneList.Items.Count )
						selectedPaneList.SelectedIndex = selected;
				}
			}

			PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"];
			ArrayList tabInstances = _settings.ActiveTab.Modules;
			// Built on every request. With modules 4 and 7 on the tab the result is "4,7,-2"; the
			// trailing -2 means the string never ends in a comma, even when the tab has no
			// modules.
			exmids = "";
			for(int i = 0; i < tabInstances.Count; i++)
				exmids += ((ModuleSettings)tabInstances[i]).ModuleId + ",";
			exmids += "-2";
			ExistingModulechooser.ExcludeMids = exmids;


			foreach(RepeaterItem ri in repNames.Items) 
			{
				((Components.UserControls.LabelEdit) ri.FindControl("tabName")).AttachedLabel = (Label) ri.FindControl("lblEdit");
				((Label) ri.FindControl("lblEdit")).Attributes["style"] = "display:none";
			}
		}

		
		/// <summary>
		/// Fills the banner drop-down from the folder that matches the layout and selects the tab's
		/// current banner. The selected argument is compared as a trimmed, lower-case full URL.
		/// </summary>
		private void FillBannerListBox(string selected, int layout)
		{
			// Get Files from user defined folders

			string strExtension = "(jpeg)|(jpg)|(gif)";

			// Image files are found with a regular expression built from the extension
			// alternation, under the folder returned by GetBannerPathForLayout.
			DataSet files = Coral.Components.Functions.GetFilesFromDirectories(	new string[] {Server.MapPath(GetBannerPathForLayout(layout))},
				"^.+\\." + strExtension + "$");

			lbBanner.DataTextField = "Name";
			lbBanner.DataValueField = "URLFromRoot";
  
			// Fill Banners drop down list
			if (files != null)
			{
				// The stored paths start with "~"; they are turned into full URLs so that option
				// values can be used directly as the preview image src.
				ProcessBannerFiles(ref files);

				lbBanner.DataSource = files.Tables[0];
				lbBanner.DataBind();
			}

			// Iterate all items of banner drop down list - find and select banner of current tab
			int selectedItemIndex = 0;
			bool foundSelectedValue = false;
			if (selected!=null) selected = selected.Trim().ToLower();
			// Every item is checked, so if several values match, the last one found stays
			// selected.
			foreach (ListItem o in lbBanner.Items) 
			{
				if (o.Value.ToLower() == selected) 
				{
					// Current tab banner found we select it
					lbBanner.SelectedIndex = selectedItemIndex;
					foundSelectedValue = true;	// banner file of tab is in preset banners folder
				}
				selectedItemIndex++;
			}

			// Remind banner file of current tab is not present in current banner folder
			// ( banners folder may be changed by tab layout )
			// We must add it to list of banners solo, because user pass same tab layout for other tabs we dont want whole banners folder
			if (!foundSelectedValue) 
			{

				// A banner from another folder, for example one chosen under a different layout,
				// is added alone at the top, with its file name as text, so the current value is
				// not lost.
				lbBanner.Items.Insert(0, new ListItem(GetFileName(selected),selected));
			}
		}

		/// <summary>
		/// Rewrites each URLFromRoot cell in place from a "~" path to a full URL, then accepts the
		/// changes so the rows are no longer marked as modified.
		/// </summary>
		private void ProcessBannerFiles(ref DataSet _Files)
		{
			foreach (DataRow r in _Files.Tables[0].Rows) 
			{
				r["URLFromRoot"] = GetFullPath( r["URLFromRoot"].ToString() );
			}
			_Files.Tables[0].AcceptChanges();
		}

		/// <summary>
		/// "~" is replaced by Functions.GetCurrentFullURL; GetTildaPath does the reverse, so a
		/// banner round-trips between the stored form and the drop-down value.
		/// </summary>
		private string GetFullPath(string PathWithTilda)
		{
			return PathWithTilda.Replace("~",Functions.GetCurrentFullURL);
		}

		private string GetTildaPath(string FullPath)
		{
			return FullPath.Replace(Functions.GetCurrentFullURL,"~");
		}

		/// <summary>
		/// Height layouts use "~/Data/UploadedImages/Banners/BannerHeight" and all others use
		/// ".../BannerLow"; the result has no trailing slash.
		/// </summary>
		private string GetBannerPathForLayout(int layout)
		{
			string path = @"~/Data/UploadedImages/Banners/";

			if (Coral.Components.Functions.IsHeightLayout(layout))
				path += "BannerHeight";
			else 
				path += "BannerLow";

			return path;
		}

		/// <summary>
		/// Returns the text after the last "/", for example "~/Data/top.gif" gives "top.gif". A
		/// path with no slash is returned unchanged.
		/// </summary>
		private string GetFileName(string Path)
		{
			if (Path.LastIndexOf("/")!= (-1) && Path.Length >= Path.LastIndexOf("/")+1)	// contains / and not last position of "/"
				return Path.Substring(Path.LastIndexOf("/")+1);
			else
				return Path;

		}
		/// <summary>
		/// The preview is always 500 pixels wide; height layouts get 158 pixels and all others get
		/// 98.
		/// </summary>
		private void SetBannerPreviewSize(int layout)
		{
			if (Coral.Components.Functions.IsHeightLayout(layout)) 
			{
				obrazek.Width = 500;
				obrazek.Height = 158;
			} 
			else 
			{
				obrazek.Width = 500;
				obrazek.Height = 98;
			}
		}

		/// <summary>
		/// Adds a new module of the chosen definition to the default pane, places it last, and
		/// redirects with it selected.
		/// </summary>
		private void AddModuleToPane_Click(object sender, EventArgs e)
		{
			// The page holds two custom validators. The one for existing modules is forced valid
			// here, so only the new-module check can block Page.IsValid.
			ModuleTypeModuleChooserCustomValidator.IsValid = true;

				if (ValidateModuleNew()) ModuleTypeDropDownListCustomValidator.IsValid = true;
			
			if (Page.IsValid)
			{
				// Pending tab edits are saved before the module is added, because the redirect at
				// the end would drop them.
				SaveTabData();

				AdminDB adminDB = new AdminDB();
				ModuleItem myModuleItem = new ModuleItem();

				myModuleItem.ModuleTitle = moduleTitle.Text;

				myModuleItem.ModuleDefId = int.Parse(moduleType.SelectedItem.Value);
				// 999 puts the new module after existing ones before renumbering, as long as their
				// orders are lower.
				myModuleItem.ModuleOrder = 999;
				
				// Using new paneName variable (apply Default Layout instead od 'Left' as for before)

				int layout = LayoutTypeDrop.SelectedIndex + 1;
				string paneName = DefaultLayoutPane(layout);
				


				// Save module to the module
				myModuleItem.ModuleId = adminDB.AddModule(tabId, myModuleItem.ModuleOrder, paneName, 
					myModuleItem.ModuleTitle, myModuleItem.ModuleDefId, 0, "Admins", false, "All Users");

				// Reload updated portal settings
				PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"];
				// PortalSettings is reloaded so that GetModules sees the module just inserted.
				Context.Items["PortalSettings"] = PortalSettings.GetPortalSettings(_settings.PortalId, tabId);

				// Renumber modules
				ArrayList list = GetModules(paneName);
				OrderModules(list);

				// Every module in the pane is written back with its renumbered order, and the new
				// one is then selected at index list.Count - 1.
				foreach (ModuleItem item in list) {
					adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, paneName);
				}

				// Form submitted, page validated, redirect
				RedirectWithSelect(paneName, list.Count-1);
			}
		}

		protected void ValidateModuleInput(object sender, ServerValidateEventArgs e)
		{
			e.IsValid = ValidateModuleNew();
		}

		protected void ValidateModuleInputExist(object sender, ServerValidateEventArgs e)
		{
			e.IsValid = ValidateModuleExisting();
		}
		/// <summary>
		/// Index 0 of moduleType is the placeholder inserted by BindData with value "-1", so a
		/// definition must actually be chosen.
		/// </summary>
		protected bool ValidateModuleNew()
		{
			return (moduleType.SelectedItem != null && moduleType.SelectedItem.Value != "-1");
		}

		/// <summary>
		/// ChoosedTabId is the value AddExistingLB_Click treats as the module id to add; -1 means
		/// nothing was chosen.
		/// </summary>
		protected bool ValidateModuleExisting()
		{
			return (ExistingModulechooser.ChoosedTabId != -1);
		}

		/// <summary>
		/// The layout argument is ignored, so new, moved and layout-collected modules always go to
		/// "contentPane".
		/// </summary>
		private string DefaultLayoutPane(int layout)
		{
			return "contentPane";
		}

		/// <summary>
		/// Shared by every Up and Down image button. CommandName "down" moves the selected module
		/// down, and any other value moves it up. CommandArgument is the pane's list box ID.
		/// </summary>
		private void UpDown_Click(object sender, ImageClickEventArgs e)
		{
			// Saves the form first; the redirect at the end would otherwise drop unsaved tab
			// edits.
			SaveTabData();

			// Set up
			string updown = ((ImageButton)sender).CommandName;
			// The list box index is used as an index into GetModules(pane), which assumes both
			// list the pane's modules in the same order.
			string pane = ((ImageButton)sender).CommandArgument;
			ListBox currentListBox = (ListBox) this.Page.FindControl(pane);
			ArrayList list = GetModules(pane);

			int selected = -1;

			if( currentListBox.SelectedIndex != -1 )
			{
				int incremeant;
				// Determine the amount to incremeant the order

				if( updown == "down" )
				{
					// Orders are spaced by 2, so a step of 3 passes exactly one neighbour. With
					// orders 1, 3, 5 and the module at 3 moved down, it becomes 6; sorting gives
					// 1, 5, 6, which is renumbered to 1, 3, 5 with the module now third.
					incremeant = 3;
					// The new selection follows the module; at the last (or, going up, first)
					// position it stays -1, and the redirect then carries no selection.
					if( currentListBox.SelectedIndex < currentListBox.Items.Count-1 )
						selected = currentListBox.SelectedIndex + 1;
				}
				else
				{
					incremeant = -3;
					if( currentListBox.SelectedIndex > 0 )
						selected = currentListBox.SelectedIndex - 1;
				}

				// Increment/Decrement this modules order
				ModuleItem item = (ModuleItem) list[currentListBox.SelectedIndex];
				// The item is a copy made by GetModules, so this change reaches the database only
				// through the UpdateModuleOrder loop below.
				item.ModuleOrder += incremeant;

				// OrderModules sorts with ModuleItem's own comparison and then renumbers the list
				// as 1, 3, 5, and so on.
				OrderModules(list);

				// Re-order the pane's modules
				AdminDB adminDB = new AdminDB();
				foreach(ModuleItem m in list)
				{
					adminDB.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, pane);
				}
			}

			// Reload
			RedirectWithSelect(pane, selected);
		}

		// Moves modules from one panel to another
		private void RightLeft_Click(object sender, ImageClickEventArgs e)
		{
			// Shared by all Above, Below, Left and Right buttons. Source and target pane IDs come
			// from the button's "sourcepane" and "targetpane" attributes, not from
			// CommandArgument.
			SaveTabData();

			// Set up
			string sourcePane = ((ImageButton)sender).Attributes["sourcepane"];
			// If nothing is selected in the source list box, nothing changes and no redirect
			// happens.
			string targetPane = ((ImageButton)sender).Attributes["targetpane"];

			ListBox sourceListBox = (ListBox) this.Page.FindControl(sourcePane);
			ListBox targetListBox = (ListBox) this.Page.FindControl(targetPane);

			if( sourceListBox.SelectedIndex != -1 )
			{
				// Move module to target pane
				ArrayList sourceList = GetModules(sourcePane);
				ModuleItem moduleSrc = (ModuleItem) sourceList[sourceListBox.SelectedIndex];
				
				AdminDB adminDB = new AdminDB();
				// The module is moved into the target pane with order 998, placing it at the end
				// there. For example, target orders 1, 3 plus 998 are renumbered to 1, 3, 5, and
				// index 2 is then selected.
				adminDB.UpdateModuleOrder(moduleSrc.ModuleId, tabId, 998, targetPane);
				sourceList.RemoveAt(sourceListBox.SelectedIndex);

				// Reload portal settings so get list of updated list of modules are in pane
				PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"];
				// PortalSettings is reloaded so both panes are read back with the module already
				// in its new pane.
				Context.Items["PortalSettings"] = PortalSettings.GetPortalSettings(_settings.PortalId, tabId);

				//Reorder old pane
				sourceList = GetModules(sourcePane);
				OrderModules(sourceList);
				foreach(ModuleItem m in sourceList)
				{
					adminDB.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, sourcePane);
				}

				//Reorder new pane
				ArrayList targetList = GetModules(targetPane);
				// Both panes are renumbered so neither keeps a gap or the temporary 998.
				OrderModules(targetList);
				foreach(ModuleItem m in targetList)
				{
					adminDB.UpdateModuleOrder(m.ModuleId, tabId, m.ModuleOrder, targetPane);
				}

				// Reload page
				RedirectWithSelect(targetPane, targetList.Count-1);
			}
		}

		/// <summary>
		/// Saves the tab and returns to ShowPage.aspx for this tab, keeping chosenMenuItem when one
		/// was supplied. The redirect passes true, so the response ends there.
		/// </summary>
		private void Apply_Click(object Sender, EventArgs e)
		{
			LinkButton but = (LinkButton)Sender;
			string ctlID = ((LinkButton) Sender).ID;

			SaveTabData();

			PortalSettings ps = (PortalSettings) Context.Items["PortalSettings"];
			int tabpos = ps.DesktopTabs.Count - 1;
			int highlightTabId;

			if (Request.Params["highlightTabId"] != null) 
			{
				highlightTabId = Int32.Parse(Request.Params["highlightTabId"]);
			}
			else 
			{
				highlightTabId = ((TabStripDetails) ps.DesktopTabs[tabpos]).TabId;
			}
				
			// -1 is the default set at declaration, and means no "chosenMenuItem" parameter was
			// present.
			if (choosedMenuItem != -1) 
			{
				Response.Redirect("~/ShowPage.aspx?tabId=" + tabId + "&chosenMenuItem=" + choosedMenuItem, true);
			} 
			else 
			{
				Response.Redirect("~/ShowPage.aspx?tabId=" + tabId, true);
			}
		}

		private void CancelButton_Click(System.Object Sender, System.EventArgs e)
		{
			// Nothing is saved; without a tabId the user is sent to ShowPage.aspx with tabid -1.
			if ((Request["tabId"]) != null)
			{
				Response.Redirect("~/ShowPage.aspx?tabid=" + Request["tabId"], true);
			}
			else 
			{
				Response.Redirect("~/ShowPage.aspx?tabid=-1", true);
			}
		}


		private void TabSettings_Change(object sender, System.EventArgs e)
		{
		}

		#endregion
		#region Private Utilities

		//Saves values inn TabSettings and ModuleSettings that don't need special logic

		private void SaveTabData()
		{
			//Save Authorized Roles
			string auth = "";
			// Each CheckBoxList is turned into a role string, with "All Users" passed as the
			// second argument for view roles and "Admins" for edit and manage roles.
			auth = ASPNetPortal.Components.CheckBoxSupport.SetAuthorizedRoles(authRoles, "All Users");
			// And Edit Authorized Roles
			string editAuth = "";
			editAuth = ASPNetPortal.Components.CheckBoxSupport.SetAuthorizedRoles(editRoles, "Admins");


			// And Manage Roles
			string manageRoleS = "";
			manageRoleS = ASPNetPortal.Components.CheckBoxSupport.SetAuthorizedRoles(adminRoles, "Admins");
			// Save the Tab Info
			PortalSettings.DestroyPortalSettingsCache();
			PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"]; 
			AdminDB adminDB = new AdminDB();		

			string temp = string.Empty;
			// The drop-down holds full URLs, so the banner is changed back to its "~" form before
			// it is stored; with no selection an empty string is stored.
			if (lbBanner.SelectedItem != null)  temp = GetTildaPath(lbBanner.SelectedItem.Value);

			// The main tab name comes from the first repeater row, that is, the first culture
			// returned by CulturesDB. Layout is the drop-down index plus 1, which matches the
			// LayoutType values.
			adminDB.UpdateTab(_settings.PortalId, tabId, ((Components.UserControls.LabelEdit) (repNames.Items[0].FindControl("tabName"))).TextBox1.Text,  _settings.ActiveTab.TabOrder, auth, "", false, editAuth, manageRoleS, temp, BannerLink.Text, LayoutTypeDrop.SelectedIndex+1, tabVisible.Checked , chosenCSS.Text);

			string nameInserted = "";
			string title1Inserted = "";
			string title2Inserted = "";
			string cultureName = "";
			// Each culture row then stores its own name and two titles, so the first culture's
			// name is written twice.
			foreach(RepeaterItem ri in repNames.Items) 
			{
				nameInserted = ((Components.UserControls.LabelEdit) ri.FindControl("tabName")).TextBox1.Text;
				cultureName = ((Label) ri.FindControl("lblCultureName")).Text;
				title1Inserted = ((TextBox)ri.FindControl("txtTabTitle1")).Text;
				title2Inserted = ((TextBox)ri.FindControl("txtTabTitle2")).Text;
				adminDB.UpdateTabName(tabId, cultureName, nameInserted, title1Inserted, title2Inserted);
			}
		}

		/// <summary>
		/// Sends the user to ModuleSettings.aspx for the selected module. The list item's Value is
		/// parsed as the module id.
		/// </summary>
		private void EditBtn_Click(object sender, ImageClickEventArgs e)
		{
			// Set up
			string pane = ((ImageButton)sender).CommandArgument;
			ListBox currentListBox = (ListBox) this.Page.FindControl(pane);

			// With no selection the click does nothing.
			if( currentListBox.SelectedIndex != -1 )
			{
				// Get EDIT URL and redirect
				int selectedMid = int.Parse( currentListBox.SelectedItem.Value );

				string addQuery;
				// The return URL carries pane and selected, so when the settings page sends the
				// user back, Page_Load reselects the same module.
				addQuery = "pane=" + pane + "&selected=" + currentListBox.SelectedIndex;

				string returnUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, addQuery);

				string editModuleUrl = "ModuleSettings.aspx?mid=" + selectedMid + "&tabid=" + tabId;
				editModuleUrl += "&friendlyname=" + Server.UrlEncode(Request.QueryString["FriendlyName"]);
				// The return URL is URL-encoded so its own query string stays one parameter of the
				// settings page URL.
				editModuleUrl += "&GoBackUrl=" + Server.UrlEncode(returnUrl);

				Response.Redirect(editModuleUrl);
			}

		}


		/// <summary>
		/// Each Delete handler passes the ID of its pane's list box, which also serves as the pane
		/// name for GetModules.
		/// </summary>
		private void TopDeleteBtn_Click(object sender, System.EventArgs e)
		{
			string pane = "topPane";
			DeleteMechanism(pane);
		}



		private void LeftDeleteBtn_Click(object sender, System.EventArgs e)
		{
			string pane = "leftPane";
			DeleteMechanism(pane);
		}

		private void ContentDeleteBtn_Click(object sender, System.EventArgs e)
		{
			string pane = "contentPane";
			DeleteMechanism(pane);
		}

		private void RightDeleteBtn_Click(object sender, System.EventArgs e)
		{
			string pane = "rightPane";
			DeleteMechanism(pane);
		}

		private void BottomDeleteBtn_Click(object sender, System.EventArgs e)
		{
			string pane = "bottomPane";
			DeleteMechanism(pane);
		}

		private void DropDownListModuleType_SelectedIndexChange(object sender, EventArgs e) 
		{
			// Proposes the definition's display name as the new module's title whenever the type
			// changes.
			moduleTitle.Text = moduleType.SelectedItem.Text;
		}

		/// <summary>
		/// Default overload: delete the selected module, then redirect.
		/// </summary>
		private void DeleteMechanism(string pane)
		{
			DeleteMechanism(pane, true);
		}

		private void DeleteMechanism(string pane, bool redirect)
		{
			// The pane string must be both a control ID on the page and a pane name; GetModules
			// matches it without regard to case.
			ListBox userControlsRef = (ListBox) this.Page.FindControl(pane);
			ArrayList list = GetModules(pane);

			// Ensure that the selected index != -1
			if( userControlsRef.SelectedIndex != -1 )
			{
				// Delete selected modules
				ModuleItem item = (ModuleItem) list[userControlsRef.SelectedIndex];

				// If the module id is not -1, it has been saved, and it should be deleted from the DB
				if( item.ModuleId > -1 )
				{
					AdminDB adminDB = new AdminDB();
					adminDB.DeleteModule(tabId, item.ModuleId);
				}
			}
			SaveTabData();

			// The selection after a delete is chosen from the indexes before the removal. With 3
			// items and index 2 selected, index 1 is sent; with index 1 selected, index 1 is kept.
			// With an empty list and no selection the count equals SelectedIndex + 1, so -2 is
			// sent and then ignored by Page_Load's bounds check.
			if( redirect )
			{
				// If the index is on the beginning or middle, it can keep the same selected index, unless
				// the page has the last item in the list selected.  In this case, shift the index up by 1
				if( userControlsRef.Items.Count == userControlsRef.SelectedIndex+1 )
					RedirectWithSelect(pane, userControlsRef.SelectedIndex-1);
				else
					RedirectWithSelect(pane, userControlsRef.SelectedIndex);
			}
			else
				BindData();
		}

		/// <summary>
		/// Deletes every saved module in the given pane (ModuleId &gt; -1) without reloading
		/// settings or redirecting.
		/// </summary>
		private void DeleteModule(string pane)
		{
			ArrayList list = GetModules(pane);

			for( int i=0; i<list.Count; i++ )
			{
				ModuleItem item = (ModuleItem) list[i];
				if( item.ModuleId > -1 )
				{
					AdminDB adminDB = new AdminDB();
					adminDB.DeleteModule(tabId, item.ModuleId);
				}
			}
		}
		#endregion

		#region Databinding Methods

		/// <summary>
		/// The table ID is the pane name plus "Table", for example "topPane" gives "topPaneTable".
		/// </summary>
		public void HidePane(string paneName)
		{
			System.Web.UI.HtmlControls.HtmlTable tmpTable = 
				(System.Web.UI.HtmlControls.HtmlTable) this.Page.FindControl(paneName + "Table");

			tmpTable.Visible = false;
		}

		/// <summary>
		/// Fills the whole form from the active tab in Context.Items: tab fields, banner list and
		/// preview, layout, visible panes, role check boxes, the module type list, pane lists and
		/// culture rows.
		/// </summary>
		public virtual void BindData() 
		{
			// Hide the table of pane's that should not be visible on
			// this page.
			bool showTop = false;
			// showTop, showLeft and showBottom are never set to true below, so only the content
			// and right panes are ever bound, and their above and below spans are always hidden.
			bool showLeft = false;
			bool showContent = false;
			bool showRight = false;
			bool showBottom = false;

			PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"];
			TabSettings tabConfig = _settings.ActiveTab;
			

			// Get tab information
			tabVisible.Checked = tabConfig.Visible;

			TopBanner.Text = tabConfig.TopBanner;
			BannerLink.Text = tabConfig.BannerLink;
			chosenCSS.Text = tabConfig.CssClass;
			// The preview uses the full URL with a trailing space, and the space is trimmed off
			// again before the banner list is matched against it.
			obrazek.Src = GetFullPath(tabConfig.TopBanner) + " ";
			obrazek.Alt = GetFileName(tabConfig.TopBanner);
			SetBannerPreviewSize(tabConfig.Layout);
			// The banner list and preview size use the tab's stored layout, which is read before
			// the root-tab override below changes it.
			FillBannerListBox(obrazek.Src.Trim(), tabConfig.Layout);

			// For the root tab the layout is always InfoPage2 here, whatever was stored.
			if (tabId == 0) 
			{
				// 0 = root 
				tabConfig.Layout = (int) LayoutType.InfoPage2;
			}

			if (!Page.IsPostBack) 
			{
				// Selects the drop-down item at Layout - 1 only when that index exists; a stored
				// layout out of range leaves the drop-down's default.
				int n = LayoutTypeDrop.Items.Count;
				// Have to be done second time, we must not inset default value to something
				if ((tabConfig.Layout - 1 >= 0) &&  (tabConfig.Layout-1 < n))
				{
					// Set select indexed to be same as layout
					LayoutTypeDrop.Items[tabConfig.Layout-1].Selected = true;
				}
			}


			// Hide RightPane and LeftPane if not nessary
			int layout = tabConfig.Layout;
			// Layouts 1, 3 and 5 show only the content pane; 2 and 4 show content and right. Any
			// other value hides no pane and binds none, since all show flags stay false.
			switch(layout) 
			{
				case((int)LayoutType.HomePage1):

					showContent = true;
					HidePane("topPane");
					HidePane("leftPane");
					HidePane("rightPane");
					HidePane("bottomPane");

					ContentLeftBtn.Visible = false;
					ContentRightBtn.Visible = false;

					break;

				// With two columns the content pane still cannot move left, and the right pane
				// cannot move above; the right pane's left button is still shown.
				case((int)LayoutType.HomePage2):


					showContent = showRight = true;
					HidePane("topPane");
					HidePane("leftPane");
					HidePane("bottomPane");

					ContentLeftBtn.Visible = false;

					RightAboveBtn.Visible = false;

					break;

				case((int)LayoutType.InfoPage1):

					showContent = true;
					HidePane("topPane");
					HidePane("leftPane");
					HidePane("rightPane");
					HidePane("bottomPane");

					ContentLeftBtn.Visible = false;
					ContentRightBtn.Visible = false;

					break;

				case((int)LayoutType.InfoPage2):

					showContent = showRight = true;
					HidePane("topPane");
					HidePane("leftPane");
					HidePane("bottomPane");

					ContentLeftBtn.Visible = false;
					break;

				case((int)LayoutType.InfoPage3):

					showContent = true;
					HidePane("topPane");
					HidePane("leftPane");
					HidePane("rightPane");
					HidePane("bottomPane");

					ContentLeftBtn.Visible = false;
					ContentRightBtn.Visible = false;

					break;

			}

			// Get admin roles
			AdminDB adminDB = new AdminDB();
	
			// Init Roles
			ASPNetPortal.Components.CheckBoxSupport.SetAuthRolesCheckboxes(authRoles);
			// Each CheckBoxList is first filled with the available roles and then checked from the
			// tab's stored roles, editors or managers.
			ASPNetPortal.Components.CheckBoxSupport.CheckAdminRoles(tabConfig.AuthorizedRoles,authRoles);

			ASPNetPortal.Components.CheckBoxSupport.SetAuthRolesCheckboxes(editRoles);
			ASPNetPortal.Components.CheckBoxSupport.CheckAdminRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(tabConfig.TabId),editRoles);

			ASPNetPortal.Components.CheckBoxSupport.SetAuthRolesCheckboxes(adminRoles);
			ASPNetPortal.Components.CheckBoxSupport.CheckAdminRoles(Dorledex.PortalSecurity.GetTabAuthorizedManagers(tabConfig.TabId),adminRoles);

			
			// Create moduleType list
			moduleType.DataSource = adminDB.GetModuleDefinitions(_settings.PortalId);
			moduleType.DataBind();
			// Placeholder at index 0 with value "-1", which ValidateModuleNew rejects.
			moduleType.Items.Insert(0, new ListItem("<< vyberte >>", "-1"));



			// Render grids of existing modules for each pane

			if (showTop) 
			{
				topList = GetModules("TopPane");
				topPane.DataBind();
			}

			// Apply surrounding controls
			if (showLeft) 
			{
				leftList = GetModules("LeftPane");
				leftPane.DataBind();

				if (!showTop)
					SpanLeftAbove.Visible = false;
				if (!showBottom)
					SpanLeftBelow.Visible = false;
			}


			// Pane names here are capitalised ("ContentPane") while list box IDs are not;
			// GetModules compares them without regard to case.
			if (showContent)
			{
				contentList = GetModules("ContentPane");
				contentPane.DataBind();

				if (!showTop)
					SpanContentAbove.Visible = false;
				if (!showBottom)
					SpanContentBelow.Visible = false;
			}
		
			if (showRight) 
			{
				rightList = GetModules("RightPane");
				rightPane.DataBind();

				if (!showTop)
					SpanRightAbove.Visible = false;
				if (!showBottom)
					SpanRightBelow.Visible = false;
			}

			if (showBottom)
			{
				bottomList = GetModules("BottomPane");
				bottomPane.DataBind();
			}

			
			// The culture rows are bound last; OnPreRender later fills their text boxes on a first
			// load.
			CulturesDB db = new CulturesDB();
			repNames.DataSource = db.GetCultures();
			repNames.DataBind();

		}

		/// <summary>
		/// Static, so it reads PortalSettings through HttpContext.Current. Returns new ModuleItem
		/// copies of the active tab's modules in the given pane, in the order they appear in the
		/// settings. Changing them does not touch the settings objects.
		/// </summary>
		public static ArrayList GetModules(string pane)
		{
			PortalSettings _settings = (PortalSettings) System.Web.HttpContext.Current.Items["PortalSettings"];
			ArrayList list = new ArrayList();

			foreach (ModuleSettings mInfo in _settings.ActiveTab.Modules)
			{
				// Pane names are compared in lower case, so "contentPane" and "ContentPane" select
				// the same modules.
				if( mInfo.PaneName.ToLower() == pane.ToLower() )
				{
					ModuleItem item = new ModuleItem();
					item.ModuleTitle = mInfo.ModuleTitle;
					item.ModuleId = mInfo.ModuleId;
					item.ModuleDefId = mInfo.ModuleDefId;
					item.ModuleOrder = mInfo.ModuleOrder;
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// Sorts with ModuleItem's own comparison and then gives orders 1, 3, 5, and so on. The odd
		/// spacing lets UpDown_Click's step of 3 jump over exactly one neighbour.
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
        /// The constructor only hooks Page.Init; event wiring happens in Page_Init once the
        /// controls exist.
        /// </summary>
        public TabLayout()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
			// Links the CSS chooser to the chosenCSS text box before events are wired.
			if (listCss!=null) listCss.FieldWithUrl = chosenCSS;

            //
            // Required for Designer support.
            //
            InitializeComponent();
        }

		/// <summary>
		/// Each Up and Down button goes to UpDown_Click, each directional button to
		/// RightLeft_Click, each Edit to EditBtn_Click, and each Delete to its own pane-specific
		/// handler. Page_Load is also attached here through this.Load.
		/// </summary>
		private void InitializeComponent()
		{    
			LayoutTypeDrop.SelectedIndexChanged += new System.EventHandler(this.LayoutTypeDrop_SelectedIndexChanged);
			authRoles.SelectedIndexChanged += new System.EventHandler(this.TabSettings_Change);
			moduleType.SelectedIndexChanged += new System.EventHandler(this.DropDownListModuleType_SelectedIndexChange);
			AddModuleBtn.Click += new System.EventHandler(this.AddModuleToPane_Click);
			AddExistingLB.Click += new System.EventHandler(this.AddExistingLB_Click);
			TopUpBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			TopBelowBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			TopDownBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			TopEditBtn.Click += new System.Web.UI.ImageClickEventHandler(this.EditBtn_Click);
            TopDeleteBtn.ServerClick += new System.EventHandler(this.TopDeleteBtn_Click);
			LeftUpBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			LeftAboveBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			LeftRightBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			LeftBelowBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			LeftDownBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			LeftEditBtn.Click += new System.Web.UI.ImageClickEventHandler(this.EditBtn_Click);
            LeftDeleteBtn.ServerClick += new System.EventHandler(this.LeftDeleteBtn_Click);
			ContentUpBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			ContentAboveBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			ContentLeftBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			ContentRightBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			ContentBelowBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			ContentDownBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			ContentEditBtn.Click += new System.Web.UI.ImageClickEventHandler(this.EditBtn_Click);
            ContentDeleteBtn.ServerClick += new System.EventHandler(this.ContentDeleteBtn_Click);
			RightUpBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			RightAboveBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			RightLeftBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			RightBelowBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			RightDownBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			RightEditBtn.Click += new System.Web.UI.ImageClickEventHandler(this.EditBtn_Click);
            RightDeleteBtn.ServerClick += new System.EventHandler(this.RightDeleteBtn_Click);
			BottomUpBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			BottomAboveBtn.Click += new System.Web.UI.ImageClickEventHandler(this.RightLeft_Click);
			BottomDownBtn.Click += new System.Web.UI.ImageClickEventHandler(this.UpDown_Click);
			BottomEditBtn.Click += new System.Web.UI.ImageClickEventHandler(this.EditBtn_Click);
            BottomDeleteBtn.ServerClick += new System.EventHandler(this.BottomDeleteBtn_Click);
			applyBtn.Click += new System.EventHandler(this.Apply_Click);
			cancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		// 1) Save existing pane to DB
		// 2) Move modules to new pane
		private void MoveModules(ArrayList srcList, ArrayList destList)
		{
			// Appended modules continue from the destination's last order plus 2; with destination
			// orders 1, 3 the moved ones get 5, 7, and an empty destination starts at 1.
			int order = 1;
			if (destList.Count > 0)
				order = ((ModuleItem)destList[destList.Count-1]).ModuleOrder + 2;
			
			for( int i=0; i<srcList.Count; i++ )
			{
				ModuleItem item = (ModuleItem)srcList[i];
				item.ModuleOrder = order;
				destList.Add(item);
				order += 2;
			}

			// The source is emptied so the write-back loops in LayoutTypeDrop_SelectedIndexChanged
			// issue no updates for its pane.
			srcList.Clear();
		}

		/// <summary>
		/// When the layout changes, modules from panes the new layout does not show are gathered
		/// into the default pane so none become invisible, and then each pane is written back.
		/// </summary>
		private void LayoutTypeDrop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SaveTabData stores the newly chosen layout, read from LayoutTypeDrop, before the
			// modules are moved.
			SaveTabData();


			// Put Modules into a status list
			ArrayList contentList = GetModules("TopPane");
			// Despite its name, contentList holds the TopPane modules here; contentverList holds
			// the ContentPane ones.
			OrderModules(contentList);

			ArrayList leftList = GetModules("LeftPane");
			OrderModules(leftList);

			ArrayList contentverList = GetModules("ContentPane");
			OrderModules(contentverList);

			ArrayList rightList = GetModules("RightPane");
			OrderModules(rightList);

			ArrayList bottomList = GetModules("BottomPane");
			OrderModules(bottomList);


			// Same mapping as SaveTabData: drop-down index 0 is HomePage1, which is 1.
			int layout = LayoutTypeDrop.SelectedIndex + 1;

			// Get DefaultLayoutPane
			string paneWithModule = DefaultLayoutPane(layout).ToLower();
			// DefaultLayoutPane always returns "contentPane", so destList is always
			// contentverList.
			ArrayList destList = null;
			switch( paneWithModule )
			{
				case "toppane":
					destList = contentList;
					break;

				case "leftpane":
					destList = leftList;
					break;

				case "contentpane":
					destList = contentverList;
					break;

				case "rightpane":
					destList = rightList;
					break;

				case "bottompane":
					destList = bottomList;
					break;

			}

		
			// Top, left and bottom always move into the content pane; right moves too, except for
			// the two-column layouts HomePage2 and InfoPage2.
			switch (layout) 
			{
				case ((int)LayoutType.HomePage1):
					// Assure that no content is hidden

					// move all content to the destPane
					MoveModules(contentList, destList);
					MoveModules(leftList, destList);
					MoveModules(rightList, destList);
					MoveModules(bottomList, destList);

					break;

				case ((int)LayoutType.HomePage2):
					// Assure that no content is hidden

					// move all content to the destPane
					MoveModules(contentList, destList);
					MoveModules(leftList, destList);
					MoveModules(bottomList, destList);
					
					break;

				case ((int)LayoutType.InfoPage1):

					// Assure that no content is hidden

					// move all content to the destPane
					MoveModules(contentList, destList);
					MoveModules(leftList, destList);
					MoveModules(rightList, destList);
					MoveModules(bottomList, destList);

					break;
				case ((int)LayoutType.InfoPage2):

					// Assure that no content is hidden

					// move all content to the destPane
					MoveModules(contentList, destList);
					MoveModules(leftList, destList);
					MoveModules(bottomList, destList);
					
					break;
				case ((int)LayoutType.InfoPage3):

					// Assure that no content is hidden

					// move all content to the destPane
					MoveModules(contentList, destList);
					MoveModules(leftList, destList);
					MoveModules(rightList, destList);
					MoveModules(bottomList, destList);

					break;
			}

			// Each list is written back to its own pane; lists emptied by MoveModules produce no
			// calls, and moved modules are updated under "ContentPane".
			AdminDB adminDB = new AdminDB();
			foreach(ModuleItem item in contentList) {
				adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, "TopPane");
			}

			foreach(ModuleItem item in leftList) {
				adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, "LeftPane");
			}

			foreach(ModuleItem item in contentverList) {
				adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, "ContentPane");
			}

			foreach(ModuleItem item in rightList) {
				adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, "RightPane");
			}

			foreach(ModuleItem item in bottomList) {
				adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, "BottomPane");
			}

			PortalSettings _settings = (PortalSettings)Context.Items["PortalSettings"];
			// PortalSettings is reloaded before the redirect, which ends this request.
			Context.Items["PortalSettings"] = PortalSettings.GetPortalSettings(_settings.PortalId, tabId);

			// RawUrl is used without stripping, so an esc=1 already in the URL is added again.
			Response.Redirect(Request.RawUrl + "&esc=1");
		}
		/// <summary>
		/// Places a module that already exists elsewhere onto this tab, at the end of the default
		/// pane, unless it is already on the tab.
		/// </summary>
		private void AddExistingLB_Click(object sender, System.EventArgs e)
	
		{
			// The mirror of AddModuleToPane_Click: the new-module validator is forced valid so
			// that only the existing-module check counts.
			ModuleTypeDropDownListCustomValidator.IsValid = true;

			if (ValidateModuleExisting()) ModuleTypeModuleChooserCustomValidator.IsValid = true;

			if (Page.IsValid)
			{
				SaveTabData();

				

				// Using new paneName variable (apply Default Layout instead od 'Left' as for before)

				int layout = LayoutTypeDrop.SelectedIndex + 1;
				string paneName = DefaultLayoutPane(layout);

				// Only the chooser's Value is tested for empty; the id actually added comes from
				// ChoosedTabId.
				string sMid = ExistingModulechooser.Value;

				if (sMid!=null && sMid!="") 
				{
					int myMid = ExistingModulechooser.ChoosedTabId;

					PortalSettings ps = (PortalSettings)Context.Items["PortalSettings"];
					ArrayList tabInstances = ps.ActiveTab.Modules;

					// The id is checked against the modules already on the tab; a match sends the
					// user back with the chooser cleared instead of adding a second copy.
					bool exists = false;
					for(int i = 0; i < tabInstances.Count; i++) 
					{
						if (((ModuleSettings)tabInstances[i]).ModuleId == myMid) exists = true;
					}


					if (exists) 
					{
						// Duplicity, choosed by form refreh
						ExistingModulechooser.Text = "";
						Response.Redirect(Request.RawUrl + "&esc=1");
					} 
					else 
					{

						AdminDB adminDB = new AdminDB();
			
						// Links the module to the tab and then sets its pane with order 999, so
						// after the reload it sorts last and is renumbered and selected at
						// list.Count - 1.
						adminDB.AddModuleOnTab(tabId, myMid, 0);
						adminDB.UpdateModuleOrder(myMid, tabId, 999, paneName);

						// Reload updated portal settings
						
						Context.Items["PortalSettings"] = PortalSettings.GetPortalSettings(ps.PortalId, tabId);

						// Renumber modules
						ArrayList list = GetModules(paneName);
						OrderModules(list);

						foreach (ModuleItem item in list) 
						{
							adminDB.UpdateModuleOrder(item.ModuleId, tabId, item.ModuleOrder, paneName);
						}

						// Form submitted, page validated, redirect
						RedirectWithSelect(paneName, list.Count-1);
					}
				} 
				else 
				{
					BindData();
				}
			}
		}

        
	}
}
