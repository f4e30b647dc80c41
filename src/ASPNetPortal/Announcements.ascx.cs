/*
 * Shows a module's announcements in a repeater and exposes the bound rows as a collection. It
 * chooses which query to run from the viewer's roles and from a ShowAll flag kept in view state.
 * On the first request Page_Load binds and then decides the flag. On postbacks OnPreRender rebinds
 * after click handlers have run, so a ShowAll click takes effect in the same response. BindData
 * sets disableButtons and enableEditButtons, which ItemDataBound and the markup read while each
 * item is bound, and ItemDataBound also restyles announcements that are outside their visible
 * window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

namespace ASPNetPortal {

	/// <summary>
	///		Summary description for Announcements.
	/// </summary>
	public abstract class Announcements : PortalModuleControl, ASPNetPortal.Components.IMenuContainerCollection
	{
		/// <summary>
		/// Set by BindData for viewers outside the module roles; when true, ItemDataBound hides the
		/// authorize image buttons.
		/// </summary>
		bool disableButtons=false;
		/// <summary>
		/// Cleared by BindData only for viewers who are neither in the module's roles nor tab
		/// editors with edit rights.
		/// </summary>
		protected bool enableEditButtons = true;
		protected static string RecordNumberSettingsKey = "recordNumber";
		/// <summary>
		/// Set by SetModuleSettingsIgnored when an empty leading table was dropped; Page_Load then
		/// forces the show-all view.
		/// </summary>
		private bool moduleSettingsIgnored = false;
		/// <summary>
		/// Kept in view state so the choice survives postbacks; a missing entry, as on the first
		/// request, reads as false.
		/// </summary>
		protected bool ShowAllAnnouncements
		{
			get
			{
				object o = ViewState["ShowAllAnnouncements"];
				if(o == null)
					return false;
				else 
					return (bool) o;	 
			}
			set
			{
				ViewState["ShowAllAnnouncements"] = value;
			}
		}
        /// <summary>
        /// Count, IsSynchronized, SyncRoot, CopyTo and GetEnumerator all forward to _list, which
        /// holds the DataRows added by BindData.
        /// </summary>
        public int Count { get { return _list.Count; } }
        public bool IsSynchronized { get { return _list.IsSynchronized; } }
        public object SyncRoot { get { return _list.SyncRoot; } }
        public void CopyTo(Array array, int index) { _list.CopyTo(array, index); }
        public System.Collections.IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
        /// <summary>
        /// Filled by BindData, which appends every row of the bound table each time it runs.
        /// </summary>
        private System.Collections.ArrayList _list = new ArrayList();

		protected System.Web.UI.WebControls.Repeater myRepeater;
		protected System.Web.UI.WebControls.Button ShowAll;
		protected System.Web.UI.HtmlControls.HtmlControl InactiveAnnouncementsTitleStyleSpan;
		protected System.Web.UI.HtmlControls.HtmlControl InactiveAnnouncementsDescriptionStyleSpan;
	
		private void Page_Load(object sender, System.EventArgs e)
		{		
				// Only the first request binds here; postbacks bind in OnPreRender so that click
				// handlers can change ShowAllAnnouncements first.
				if (!Page.IsPostBack) 
				{
					// BindData must run before the check below because SetModuleSettingsIgnored
					// sets moduleSettingsIgnored during the bind; on this first request
					// ShowAllAnnouncements still reads false, so the date-based queries are used.
					BindData();
					// Determine if module is shown on more than one page
					// or whether it is shown in a pane that has more than one module:
					if(!moduleSettingsIgnored)
					{
						// If the module has no recordNumber setting, the flag becomes true and
						// OnPreRender hides the ShowAll button.
						ASPNetPortal.Components.ModuleSettingsDB settingsDB = new ASPNetPortal.Components.ModuleSettingsDB();	        
						// Show "All" only when necessary:
						ShowAllAnnouncements = !settingsDB.CheckModuleSettingsExists(ModuleId, RecordNumberSettingsKey);
					}
					else
					{
						ShowAllAnnouncements = true;
					}
				}
		}
		override protected void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if(Page.IsPostBack)
				BindData();	
			// The button is offered only while the limited view is active; once the flag is true
			// it stays hidden.
			ShowAll.Visible = !ShowAllAnnouncements;
		}
		public bool CheckDataSource ()
		{
			if (myRepeater.DataSource == null)
				return false;
			else
				return true;
		}
		public void BindData () 
		{
			
			// A null result or a result with no tables or no rows leaves the repeater unbound and
			// _list untouched.
			DataSet authorizedroles = Dorledex.PortalSecurity.GetAuthorizedRolesForSingleModuleInstance(this.ModuleId);
			DataSet ds= new DataSet();
			//BugFix : after GetAuthorizedRolesForSingleModuleInstance when there are no rows as a parameter it return DB null
		  	if (authorizedroles!=null && authorizedroles.Tables.Count>0 )
			{
				DataTable rolestable = authorizedroles.Tables[0];

				if(rolestable.Rows.Count>0) 
				{
					// Only the first row is used; an empty role string is replaced by admins
					// below.
					string roles = Convert.ToString(rolestable.Rows[0]["AuthorizedRoles"]);

					AnnouncementsDB announcements = new AnnouncementsDB();

					if (roles.Length == 0) 
						roles = "admins";

					// Three access tiers apply in both views: members of the module roles get
					// normal buttons; tab editors who are also in the module's edit roles get
					// disableButtons; everyone else gets disableButtons and no edit buttons,
					// through an overload with an extra argument.
					if (!ShowAllAnnouncements) 
					{
						if (PortalSecurity.IsInRoles(roles))
						{			
							// Only the date-based queries of the first two tiers pass through
							// SetModuleSettingsIgnored, which may drop an empty leading table
							// before binding.
							ds = announcements.GetAllAnnouncementsByDate(ModuleId, CulturesDB.SetCultureInfoFromSession().Name, true);
				            SetModuleSettingsIgnored(ds);
							this.myRepeater.DataSource = ds;
						}
						else if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(this.ModuleConfiguration.TabId)) && PortalSecurity.IsInRoles(this.AuthorizedEditRoles)) 
						{					
							this.disableButtons = true; //Access denied , but can edit
							ds = announcements.GetAllAnnouncementsByDate(ModuleId, CulturesDB.SetCultureInfoFromSession().Name, true);
				            SetModuleSettingsIgnored(ds);
							this.myRepeater.DataSource = ds;										
						}
						else 
						{//bez pravo na gledane
							this.disableButtons = true;
							this.enableEditButtons = false; //cannot Edit
							ds = announcements.GetAllAnnouncementsByDate(ModuleId, CulturesDB.SetCultureInfoFromSession().Name, true, true);
							this.myRepeater.DataSource = ds;										
						}
							
					}
					else
					{
						if (PortalSecurity.IsInRoles(roles))
						{
							ds = announcements.GetAllAnnouncements(ModuleId, CulturesDB.SetCultureInfoFromSession().Name);
							this.myRepeater.DataSource = ds;						
						}
						else if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAuthorizedEditors(this.ModuleConfiguration.TabId)) && PortalSecurity.IsInRoles(this.AuthorizedEditRoles)) 
						{					
							this.disableButtons = true; //Access denied , but can edit
							ds = announcements.GetAllAnnouncements(ModuleId, CulturesDB.SetCultureInfoFromSession().Name);
							this.myRepeater.DataSource = ds;										
						}
						else 
						{//bez pravo na gledane
							this.disableButtons = true;
							this.enableEditButtons = false; //cannot Edit
							ds = announcements.GetAllAnnouncementsByDate(ModuleId, CulturesDB.SetCultureInfoFromSession().Name, false, true);
							this.myRepeater.DataSource = ds;											
						}

					}
					
					// Expects at least one table in ds; when SetModuleSettingsIgnored removed an
					// empty first table, this is the table that followed it.
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
					    this._list.Add(dr);
					}
					
					myRepeater.DataBind(); 
				}
			}
		}
        /// <summary>
        /// Returns an empty string for every row; GetDisplayName supplies the Title column.
        /// </summary>
        public string GetNavigateUrl(DataRow row)
        {
            return "";
        }
        public string GetDisplayName(DataRow row)
        {
            return row["Title"].ToString();
        }
		/// <summary>
		/// Example: a DataSet with tables [empty, announcements] becomes [announcements], so
		/// Tables[0] in BindData is the announcements table; with a single table, or a non-empty
		/// first one, nothing changes and the flag stays false.
		/// </summary>
		private void SetModuleSettingsIgnored(DataSet sourceDataSet) 
        {
            if (sourceDataSet.Tables.Count > 1 && 
                sourceDataSet.Tables[0].Rows.Count == 0 &&
                sourceDataSet.Tables.CanRemove(sourceDataSet.Tables[0])) 
            {
                sourceDataSet.Tables.Remove(sourceDataSet.Tables[0]);
                moduleSettingsIgnored = true;
            }
		}
		private void ShowAll_Click(object sender, System.EventArgs args)
		{
			ShowAllAnnouncements = true;		
		}
		/// <summary>
		/// The command argument must parse as an integer item id, and a non-numeric value throws
		/// FormatException; the list is not rebound here because OnPreRender rebinds on the same
		/// postback.
		/// </summary>
		private void myRepeater_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{
			AnnouncementsDB announcementsDB = new AnnouncementsDB();
			int itemID = Convert.ToInt32(e.CommandArgument);
			announcementsDB.UpdateAnnouncement(ModuleId, itemID, true);
		}
		private void myRepeater_ItemDataBound(object source, RepeaterItemEventArgs e)
		{
			// Header, footer and separator items carry no DataItem, so only the button pass below
			// runs for them.
			DataRowView rowView = e.Item.DataItem as DataRowView;
			if (rowView != null)
			{
				DataRow row = rowView.Row;
					// A null ExpireDate leaves MaxValue and a null VisibleFrom leaves MinValue, so
					// a missing bound never makes an item inactive.
					DateTime expireTime = DateTime.MaxValue;
					DateTime visibleFromTime = DateTime.MinValue;
					if (!row.IsNull("ExpireDate"))
					{
						expireTime = DateTime.Parse(row["ExpireDate"].ToString());
						expireTime = expireTime.ToUniversalTime();
					}
					if (!row.IsNull("VisibleFrom"))
					{
						visibleFromTime = DateTime.Parse(row["VisibleFrom"].ToString());
						visibleFromTime = visibleFromTime.ToUniversalTime();
					}
					// Inactive when already expired or not yet visible; for example, an ExpireDate
					// one day ago compares below the current UTC time, and the title and
					// description spans take the classes of the inactive style spans.
					if ((expireTime.CompareTo(DateTime.Now.ToUniversalTime()) < 0)|| (visibleFromTime.CompareTo(DateTime.Now.ToUniversalTime()) > 0) )
					{
						foreach (System.Web.UI.Control ctrl in e.Item.Controls)
						{
							if (ctrl is HtmlContainerControl)
							{
								// Spans are matched by a substring of ClientID, so any direct
								// child container whose id contains TitleSpan or DescriptionSpan
								// is restyled.
								if (ctrl.ClientID.IndexOf("TitleSpan")>-1)
								{
									((HtmlContainerControl)ctrl).Attributes.Add("class",InactiveAnnouncementsTitleStyleSpan.Attributes["class"]);
								}
								if (ctrl.ClientID.IndexOf("DescriptionSpan")>-1)
								{
									((HtmlContainerControl)ctrl).Attributes.Add("class",InactiveAnnouncementsDescriptionStyleSpan.Attributes["class"]);
								}
							}
						}
					}
				}
						// Runs for every item, bound or not; only image buttons one level inside a
						// direct HTML container child of the item are inspected.
						if (disableButtons)
						{
							foreach (System.Web.UI.Control ctrl in e.Item.Controls)
							{
								if (ctrl is HtmlContainerControl)
								{
									foreach (System.Web.UI.Control childctrl in ctrl.Controls) {
										// since the HyperLink Control is not rendered as a asp control search for specific WebControls
										// the WebControl is only used to determine if the rendered HyperLink is the one needed to be hidden
										if (childctrl is WebControl) 
										{
											if (childctrl is ImageButton && childctrl.ClientID.IndexOf("authorizeButton")>-1 )
											{
												childctrl.Visible = false;									
											}
										}
									}																																			
								}
							}
						}
				
		}		
		#region Web Form Designer generated code
		/// <summary>
		/// Wires Init to Page_Init, which attaches the Load, ShowAll and repeater handlers before
		/// Load fires.
		/// </summary>
		public Announcements()
		{
			this.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			myRepeater.ItemDataBound +=  new RepeaterItemEventHandler (myRepeater_ItemDataBound);
			myRepeater.ItemCommand +=  new RepeaterCommandEventHandler (myRepeater_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);
			this.ShowAll.Click +=new EventHandler(ShowAll_Click);
		}
		#endregion
	}
}
