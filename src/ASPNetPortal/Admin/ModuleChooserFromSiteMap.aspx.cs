/*
 * Configures a site-map chooser from query-string settings. On first load it applies the
 * ShowSelector, EnableTabNodes, EnableModuleNodes and ShowSiteMapModules values and syncs the
 * chooser's module display to the checkbox. After that, the checkbox's change handler keeps the
 * display in step.
 */
using System;
using ASPNetPortal;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;
using System.Security.Cryptography;

namespace ASPNetPortal.Admin
{
    public class ModuleChooserFromSiteMap : Portal
    {
        protected ASPNetPortal.DesktopModules.MenuRENDABEX SiteMapChooser;
        protected HtmlGenericControl HTMLBody;
        protected CheckBox ShowModulesList;
        protected HtmlTableRow SelectorRow;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Applied on every request, postbacks included; Convert.ToBoolean throws unless the
            // value parses as a boolean.
            if (Request["ReturnPageName"] != null)
                this.SiteMapChooser.ReturnPageName = Convert.ToBoolean(Request["ReturnPageName"]);
            // The other settings are read only on first load and carry over on postback through
            // the controls themselves.
            if (!Page.IsPostBack)
            {
                if (Request["ShowSelector"] != null)
                    SelectorRow.Visible = bool.Parse(Request["ShowSelector"].ToString());

                if (Request["EnableTabNodes"] != null)
                    SiteMapChooser.EnableTabNodes = Convert.ToBoolean(Request["EnableTabNodes"]);

                if (Request["EnableModuleNodes"] != null)
                    SiteMapChooser.EnableModuleNodes = Convert.ToBoolean(Request["EnableModuleNodes"]);

                if (Request["ShowSiteMapModules"] != null)
                    this.ShowModulesList.Checked = bool.Parse(Request["ShowSiteMapModules"].ToString());

                // Runs even without ShowSiteMapModules, so the checkbox's markup default then
                // decides.
                SiteMapChooser.ShowModules = this.ShowModulesList.Checked;
            }
        }

        private void this_ShowModulesList_SelectedIndexChanged(object o, System.EventArgs e)
        {
            // Runs on postback when the box's checked state changed.
            SiteMapChooser.ShowModules = this.ShowModulesList.Checked;
        }


        #region Generated Code

        protected override void OnPreRender(System.EventArgs e)
        {
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            this.ShowModulesList.CheckedChanged += new EventHandler(this_ShowModulesList_SelectedIndexChanged);
        }

        #endregion

    }
}
