using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace ASPNetPortal.DesktopModules
{
    /// <summary>
    /// Summary description for FulltextResults.
    /// </summary>
    public class FulltextResults : Portal
    {
        /// <summary>
        /// Clears the active tab id only while the base load runs, then puts the real id back.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Temporarily reset the active tab id while the base control loads
            PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            // PortalSettings comes from HttpContext.Items, so it is shared by the whole request
            // and the change is visible to everything base.OnLoad reaches.
            int tabid = settings.ActiveTab.TabId;
            settings.ActiveTab.TabId = -1;

            base.OnLoad(e);

            // Later stages of the request depend on seeing the real tab again.
            settings.ActiveTab.TabId = tabid; // restore the TabId.
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
        }
        #endregion
    }
}
