/*
 * Lists one module's links from LinkDB for the session's culture, and exposes the same links as
 * site map entries. Page_Load reads a tab id from the request. OnPreRender binds the list and then
 * applies edit rights and editLink button visibility, so binding happens after postback events
 * have run.
 */
using ASPNetPortal.Components;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI;
using Dorledex.Core;

namespace ASPNetPortal
{
    /// <summary>
    /// Summary description for Links.
    /// </summary>
    public abstract class Links : PortalModuleControl, ISiteMapContainer
    {
        protected DataList myDataList;
        protected HyperLink HyperLinkURL;
        protected int tabId = -1;

        public Links()
        {
            Init += new EventHandler(Page_Init);
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        private void Page_Load(object sender, System.EventArgs e)
        {
            // A TaBId value that is present but not numeric makes Convert.ToInt32 throw.
            if (Request["TaBId"] != null)
                tabId = Convert.ToInt32(Request["TaBId"]);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Binding here, after postback events, shows changes made in event handlers; the
            // edit-button step must follow DataBind, because DataBind recreates the list's items.
            base.OnPreRender(e);

            BindData();
            DesktopModuleTitle.CheckEditRights(this);
            DesktopModuleTitle.SetDataListEditButtonsVisibility(this, myDataList, "editLink");
        }

        /// <summary>
        /// Entry point for ISiteMapContainer. Maps each site map row's Title, itemID, Url and
        /// target columns to an entry, in row order. Returns null, not an empty array, when the
        /// module has no rows.
        /// </summary>
        public SiteMapEntry[] getContent(int moduleID)
        {
            LinkDB dbLink = new LinkDB();
            DataTable dt = dbLink.GetSiteMapLinks(moduleID, CulturesDB.SetCultureInfoFromSession().Name);

            if (dt.Rows.Count > 0)
            {
                SiteMapEntry[] entries = new SiteMapEntry[dt.Rows.Count];
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    SiteMapEntry smEntry = new SiteMapEntry();
                    entries[i] = smEntry;
                    smEntry.Text = dr["Title"].ToString();
                    smEntry.ID = dr["itemID"].ToString();
                    smEntry.URL = dr["Url"].ToString();
                    smEntry.Target = dr["target"].ToString();
                    i++;
                }

                return entries;
            }

            else return null;
        }

        /// <summary>
        /// Virtual so subclasses can change which links are loaded; LinksPrivate swaps in
        /// role-filtered links.
        /// </summary>
        public virtual void BindData()
        {
            // Obtain a list of links
            LinkDB dbLink = new LinkDB();

            DataTable dt = dbLink.GetLinks(ModuleId, CulturesDB.SetCultureInfoFromSession().Name);

            myDataList.DataSource = dt;
            myDataList.DataBind();
        }
    }
}
