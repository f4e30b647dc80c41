namespace ASPNetPortal.admin {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ASPNetPortal.Components;

    /// <summary>
    ///		Summary description for FolderRoles.
    ///		This UI screen allows the user to specify the roles that are allowed
    ///		to view (view and edit) as well as manage (edit the role information)
    ///		for a folder.
    /// </summary>
    public abstract class FolderRoles : PortalModuleControl {
        protected CheckBoxList readRoles;
        protected CheckBoxList writeRoles;
        protected CheckBoxList adminRoles;
        protected LinkButton saveBtn;
        protected LinkButton setDefault;
        protected ASPNetPortal.DesktopModules.Documents.Folders folders;
        protected HtmlControl Rights;

        private void Page_Load(object sender, EventArgs e) {
            saveBtn.DataBind();
            setDefault.DataBind();

            // If this is the first visit to the page, populate the site data to the Edit UI
            if (!Page.IsPostBack) {
                // Folders are bound only on the first visit so a postback keeps the chosen folder.
                folders.RebindFolders();
            }
        }


        /// <summary>
        /// Role lists are re-read and the checkboxes rebuilt on every render, after any click
        /// handler has run, so a save or reset shows the stored roles rather than the posted ticks.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            string roleReadList = "";
            string roleWriteList = "";
            string roleAdminList = "";
            bool ok;


            PortalSettings portalSettings = (PortalSettings)this.Context.Items["PortalSettings"];

            ok = Dorledex.Components.PortalSecurity.GetFolderRoles(folders.folderId, ref roleReadList, ref roleWriteList, ref roleAdminList);

            //no rights to folder
            Rights.Disabled = !ok;

            // Read Access
            CheckBoxSupport.SetAuthRolesCheckboxes(readRoles);
            CheckBoxSupport.CheckAdminRoles(roleReadList, readRoles);

            // Write Access
            CheckBoxSupport.SetAuthRolesCheckboxes(writeRoles);
            CheckBoxSupport.CheckAdminRoles(roleWriteList, writeRoles);

            // Manage Access
            CheckBoxSupport.SetAuthRolesCheckboxes(adminRoles);
            CheckBoxSupport.CheckAdminRoles(roleAdminList, adminRoles);

            // Editing stays disabled when the folder roles could not be read or the user is in
            // none of the manage roles; the flag is only ever tightened here.
            Rights.Disabled = Rights.Disabled | !PortalSecurity.IsInRoles(roleAdminList);

            //if is in admin role enable all
            if (PortalSecurity.IsInRole( PortalSecurity.EnumRoles.Administrators )) {
                // Administrators regain editing only when the folder roles were read, so a failed
                // lookup keeps the screen disabled even for them.
                if (ok) Rights.Disabled = false;
            }


            base.OnPreRender(e);	
        }

        /// <summary>
        /// Server-side check repeated from the render logic, because a disabled control in the page
        /// does not stop a posted click; a failed role lookup denies.
        /// </summary>
        private bool CanManageFolder() {
            string roleReadList = "";
            string roleWriteList = "";
            string roleAdminList = "";

            if (!Dorledex.Components.PortalSecurity.GetFolderRoles(folders.folderId, ref roleReadList, ref roleWriteList, ref roleAdminList)) {
                return false;
            }

            return PortalSecurity.IsInRoles(roleAdminList) || PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Administrators);
        }

        /// <summary>
        /// Silently ignores the click for users without manage rights.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e) {
            if (!CanManageFolder()) {
                return;
            }
            SaveData();
        }

        /// <summary>
        /// Overwrites all three role lists with the defaults from FolderDB, discarding the current
        /// ticks.
        /// </summary>
        private void SetDefault_Click(object sender, EventArgs e) {
            if (!CanManageFolder()) {
                return;
            }
            AdminDB admin = new AdminDB();
            admin.UpdateFolderRoles(folders.folderId, FolderDB.DefaultFolderReadRoles, FolderDB.DefaultFolderWriteRoles, FolderDB.DefaultFolderAdminRoles);
        }

        void SaveData() {
            // Obtain roles from the checkboxes
            string readroles = "";
            string writeroles = "";
            string ownerroles = "";

            // Each list is built from the ticked boxes only, so an unticked list is saved as
            // empty.
            readroles	= CheckBoxSupport.SetAuthorizedRoles(readRoles, "");
            writeroles	= CheckBoxSupport.SetAuthorizedRoles(writeRoles, "");
            ownerroles	= CheckBoxSupport.SetAuthorizedRoles(adminRoles, "");

            // Update roles in the database
            AdminDB admin = new AdminDB();
           admin.UpdateFolderRoles(folders.folderId, readroles, writeroles, ownerroles);
        }

		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.saveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.setDefault.Click += new System.EventHandler(this.SetDefault_Click);
        }
	}
}
