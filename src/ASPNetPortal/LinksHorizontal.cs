/*
 * Shows a module's links in a data list, with a CSS class and a height exposed as settable
 * properties. Also defines LinksPrivate, a Links variant that loads role-filtered links. Both bind
 * at PreRender from LinkDB for the session's culture. The horizontal control then applies edit
 * rights and editLink button visibility.
 */
using ASPNetPortal.Components;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace ASPNetPortal
{
	/// <summary>
	///		Summary description for LinksHorizontal.
	/// </summary>
    public abstract class LinksHorizontal : PortalModuleControl
	{
        private string _hyperlinkCssClass = string.Empty;
        /// <summary>
        /// Never returns null: assigning null reads back as an empty string.
        /// </summary>
        public string HyperlinkCssClass
        {
            get
            {
                if (_hyperlinkCssClass == null)
                    return string.Empty;
                else
                    return _hyperlinkCssClass;
            }
            set
            {
                _hyperlinkCssClass = value;
            }
        }

        /// <summary>
        /// Stays Unit.Empty until a height is set.
        /// </summary>
        private Unit _hyperlinkHeight = Unit.Empty;
        public Unit HyperlinkHeight
        {
            get
            {
                return _hyperlinkHeight;
            }
            set
            {
                _hyperlinkHeight = value;
            }
        }

        protected DataList			myDataList;
		protected int tabId=-1;
		
		public LinksHorizontal()
		{
			Init += new EventHandler(Page_Init);
		}
		private void Page_Init(object sender, EventArgs e) {    
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}
		#region Web Form Designer generated code
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void Page_Load(object sender, EventArgs e)
        {
            // Reads tabid the same way Links does; a value that is not numeric makes
            // Convert.ToInt32 throw.
            if (Request["tabid"] != null)
            {
                tabId = Convert.ToInt32(Request["tabid"]);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            BindData();
            DesktopModuleTitle.CheckEditRights(this);
            DesktopModuleTitle.SetDataListEditButtonsVisibility(this, myDataList, "editLink");
        }

        private void BindData()
        {
            // Obtain a list of links
            LinkDB dbLink = new LinkDB();

            DataTable dt = dbLink.GetLinks(ModuleId, CulturesDB.SetCultureInfoFromSession().Name);

            myDataList.DataSource = dt;
            myDataList.DataBind();
        }
    }

    /// <summary>
    /// Differs from Links only in BindData, which loads links through GetLinksPrivate.
    /// </summary>
    public abstract class LinksPrivate : Links
    {
        /// <summary>
        /// Get Links with filtering depend on roles
        /// </summary>
        public override void BindData()
        {
            // Obtain a list of links
            LinkDB dbLink = new LinkDB();

            DataTable dt = dbLink.GetLinksPrivate(ModuleId, CulturesDB.SetCultureInfoFromSession().Name);

            myDataList.DataSource = dt;
            myDataList.DataBind();
        }

        /// <summary>
        /// base.OnPreRender already calls BindData, which dispatches to this override, so the list
        /// is bound a second time here, after edit button visibility was set.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            BindData();
        }
    }
}
