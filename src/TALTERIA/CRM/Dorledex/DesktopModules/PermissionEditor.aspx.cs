/*
 * Shows and saves the read and write permission bit masks for one entity, picked by the Entity and
 * IdEntity request values. On load the masks go into the DepartmentChooser, which is read-only for
 * anyone who is not an Administrator; those users also get a disabled OK button. On OK the role is
 * checked again and the chooser's new masks are saved through PermissionServices.SaveBitMasks.
 * Caches are then cleared and a startup script closes the window.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TALTERIA.CRM.Dorledex.Components.UserControls;
using Ixleria.Torlafen.Contacts.Services;

namespace TALTERIA.CRM.Dorledex.DesktopModules
{
	/// <summary>
	///		Summary description for PermissionEditor.
	/// </summary>
	public class PermissionEditor : System.Web.UI.Page
{
		protected global::TALTERIA.CRM.Dorledex.Components.UserControls.DepartmentChooser DepartmentChooser;
		protected ASPNetPortal.Components.WebControls.Button ButtonOk;

        /// <summary>
        /// Built on first use by the Permission property and then reused for the rest of the
        /// request, so Page_Load and the OK handler share one instance.
        /// </summary>
        private CRMPermission.Entities.Permission _Permission = null;

		//////////////////////////////////////////////////////////////////////////
		//
		// Properties
		//
		//////////////////////////////////////////////////////////////////////////
        private CRMPermission.Entities.Permission Permission
        {
            get
            {
                if (_Permission != null)
                    return _Permission;
                else
                {
                    _Permission = new CRMPermission.Entities.Permission(EntityType, IdEntity);
                    return _Permission;
                }
            }
        }

        private CRMPermission.Entities.EnumEntityType EntityType
        {
            get
            {
                // The parsed number is cast straight to the enum with no range check; a missing or
                // non-numeric Entity value makes int.Parse throw.
                return (CRMPermission.Entities.EnumEntityType)int.Parse(Request["Entity"]);
            }
        }

        public object IdEntity
        {
            get
            {
                object o;
                // Contact, CompanyMember and Person are keyed by a Guid and every other type by an
                // int, so the type of the boxed key follows EntityType; a malformed value throws
                // from the Guid constructor or from int.Parse.
                if (EntityType == CRMPermission.Entities.EnumEntityType.Contact || 
                    EntityType == CRMPermission.Entities.EnumEntityType.CompanyMember || 
                    EntityType == CRMPermission.Entities.EnumEntityType.Person)
                    o = new Guid(Request["IdEntity"]);
                else
                    o = int.Parse(Request["IdEntity"]);
                return o;
            }
        }
		//////////////////////////////////////////////////////////////////////////


		//////////////////////////////////////////////////////////////////////////
		//
		// Events handlers
		//
		//////////////////////////////////////////////////////////////////////////
		private void Page_Load(object sender, System.EventArgs e)
		{			
			Permission.LoadBitMasks();

            DepartmentChooser.BitMaskForRead = Permission.ReadPermission;
			DepartmentChooser.BitMaskForWrite = Permission.WritePermission;

            bool IsAdmin = ASPNetPortal.PortalSecurity.IsInRole(ASPNetPortal.PortalSecurity.EnumRoles.Administrator);
            DepartmentChooser.ReadOnly = !IsAdmin;
            ButtonOk.Enabled = IsAdmin;
        }

		#region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
		{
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
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			((HtmlButton)this.ButtonOk).ServerClick += new System.EventHandler(ButtonOk_ServerClick);
		}
		#endregion

		private void ButtonOk_ServerClick(object sender, System.EventArgs e)
		{
			// The role is checked again on the server, so saving depends on the role itself and
			// not only on the button being disabled when the page was rendered.
			if (!ASPNetPortal.PortalSecurity.IsInRole(ASPNetPortal.PortalSecurity.EnumRoles.Administrator))
				return;

			// On postback Load runs before the click event, so Permission already holds the stored
			// masks here and they are overwritten with the chooser's values before saving.
			Permission.ReadPermission = DepartmentChooser.GetNewBitMaskForRead();
			Permission.WritePermission = DepartmentChooser.GetNewBitMaskForWrite();

			CRMPermission.Services.PermissionServices.SaveBitMasks(Permission);

            ClearCache();

			// The CloseWindow key stops the script from being registered twice; the window closes
			// only once the response reaches the browser.
			Page.RegisterStartupScript("CloseWindow", "<script>window.close();</script>");
		}

        private void ClearCache()
        {
            // Only Contact, CompanyMember and Person entities clear the contacts cache; the group
            // types and any other type leave caches as they are.
            if (EntityType == CRMPermission.Entities.EnumEntityType.Contact ||
                EntityType == CRMPermission.Entities.EnumEntityType.CompanyMember ||
                EntityType == CRMPermission.Entities.EnumEntityType.Person)
                Ixleria.Torlafen.Contacts.Services.Contacts.ClearCache();
            else if (EntityType == CRMPermission.Entities.EnumEntityType.CallCenterGroup ||
                EntityType == CRMPermission.Entities.EnumEntityType.CampaignGroup)            
                return;
        }
	}
}
