using System;
using System.Data;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Web.UI.WebControls;
using Dorledex.Core;

namespace ASPNetPortal.DesktopModules
{
    /// <summary>
    /// Information about currently logined user
    /// </summary>
    public abstract class LoggedUserInfo : PortalModuleControl
    {
        #region MembersProviders

        /// <summary>
        /// Each string lists its entries with a trailing comma after each one, e.g. "A,B,".
        /// </summary>
        protected string ActiveRoles = "";
        protected string AllRoles = "";
        protected string Admin = "";

        #endregion

        #region Events

        private void Page_Load(object sender, System.EventArgs e)
        {
            string[] curLibRoles = Coral.Global.UserActiveRoles;
            foreach (string s in curLibRoles)
                ActiveRoles += s + ",";

            DataTable dtRoles = Core.AdminDB.GetAllPortalRoles(0);
            foreach(DataRow dr in dtRoles.Rows)
            {
                string role = (string)dr["RoleName"];
                // Each portal role is listed with the result of the membership check, e.g.
                // "Editors(True),".
                AllRoles += role + "(" + PortalSecurity.IsInRole(role) + ")" + ",";
            }

            // Admins role.
            string _adminRole = Core.PortalSecurity.PatchAdminsRole("Admins");
            // Puts the portal Admins check next to a Windows group check for the patched role
            // name. WindowsIdentity.GetCurrent is the identity the request thread runs under.
            Admin = "Admins(" + PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins) + ")" + "=" + _adminRole + "(" + 
			new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(_adminRole) + ")";
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion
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
    }
}
