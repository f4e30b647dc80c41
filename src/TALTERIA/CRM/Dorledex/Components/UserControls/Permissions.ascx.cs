using System;
using System.Web.UI.WebControls;

using Talteria.CRM.Permission.Entities;

namespace TALTERIA.CRM.Dorledex.Components.UserControls
{
	/// <summary>
	/// Link to the department rights of an entity: opens the PermissionEditor page (read-only for
	/// users other than administrators). The editor keeps rights of firms, centres and persons;
	/// for other entities the link is hidden.
	/// </summary>
	public class Permissions : System.Web.UI.UserControl
	{
		protected HyperLink HyperLinkPermissions;

		public EnumEntityType Entity
		{
			get { return (EnumEntityType)ViewState["Entity"]; }
			set { ViewState["Entity"] = value; }
		}

		public object IdEntity
		{
			get { return ViewState["IdEntity"]; }
			set { ViewState["IdEntity"] = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			int entity = -1;
			if (ViewState["Entity"] != null && Entity == EnumEntityType.Firm)
				entity = (int)CRMPermission.Entities.EnumEntityType.Contact;
			else if (ViewState["Entity"] != null && Entity == EnumEntityType.Center)
				entity = (int)CRMPermission.Entities.EnumEntityType.CompanyMember;
			else if (ViewState["Entity"] != null && Entity == EnumEntityType.Contact)
				entity = (int)CRMPermission.Entities.EnumEntityType.Person;
			HyperLinkPermissions.Visible = entity >= 0 && IdEntity != null;
			if (!HyperLinkPermissions.Visible)
				return;
			HyperLinkPermissions.Text = ASPNetPortal._.__["PERMISSIONEDITOR_Title"];
			HyperLinkPermissions.NavigateUrl = "javascript:void(0)";
			HyperLinkPermissions.Attributes["onclick"] = string.Format(
				"window.open('{0}?Entity={1}&IdEntity={2}', 'PermissionEditor', 'width=400,height=400,resizable=yes,scrollbars=yes'); return false;",
				ResolveUrl("~/DesktopModules/PermissionEditor.aspx"), entity, IdEntity);
		}
	}
}
