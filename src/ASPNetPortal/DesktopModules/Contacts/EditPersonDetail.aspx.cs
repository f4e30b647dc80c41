/*
 * Hosts the person-detail edit control and offers static helpers that navigate to it. Each
 * Redirect overload either builds query parameters as an array of names each followed by its
 * value, or passes a hashtable. The request goes through Portal.Redirect or through a module
 * control's own Redirect. Before rendering, the page title is set, with the edited person's name
 * when the control has one.
 */
using System;
using System.Collections;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Security.Services;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal.Components;
using Dorledex.Core;
using Ixleria.CRM.Parameters.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	///		Summary description for EditContactDetail.
	/// </summary>
	public class EditPersonDetail : Dorledex.Portal
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl title;
        protected EditPersonDetailControl EditPersonDetailControl;

        protected override void OnPreRender(EventArgs e)
        {
            // The edited person is cast to IBasicContactWithName to read the Name shown in the
            // title; with no edited person the title uses the resource key alone.
            if (this.EditPersonDetailControl.EditedPerson != null)
                title.InnerText = GetTitle("CONTACTS_EditPersonDetailControl_PageTitle", ((IBasicContactWithName)this.EditPersonDetailControl.EditedPerson).Name);
            else
                title.InnerText = GetTitle("CONTACTS_EditPersonDetailControl_PageTitle");
        }

        public static void Redirect(Guid idPrimaryHQ)
        {
            // Opens wizard mode with the given primary headquarters forced, and passes no
            // IdContact parameter.
            Portal.Redirect(typeof(EditPersonDetail), new string[] { "Wizzard", true.ToString(), "IdPrimaryHQ", idPrimaryHQ.ToString(), "IsPrimaryHQForced", true.ToString() });
        }

        public static void Redirect(Guid Id_Contact, bool isWizzard, NullableGuid idPrimaryHQ)
        {
            // A null headquarters id is sent as an empty string, so the IdPrimaryHQ parameter is
            // always present.
            string sIdPrimaryHQ = idPrimaryHQ == NullableGuid.Null ? string.Empty : idPrimaryHQ.ToString();
            Portal.Redirect(typeof(EditPersonDetail), new string[] { "IdContact", Id_Contact.ToString(), "Wizzard", isWizzard.ToString(), "IdPrimaryHQ", sIdPrimaryHQ });
        }

        public static void Redirect(Guid Id_Contact, Guid IdEditedFirm, string GoBackUrl)
		{
			Portal.Redirect(typeof (EditPersonDetail), new string[]{"IdContact", Id_Contact.ToString(), "IdEditedFirm", IdEditedFirm.ToString(), "GoBackUrl", GoBackUrl});
		}

		public static void Redirect(Guid Id_Contact, bool isWizzard)
		{
			Portal.Redirect(typeof (EditPersonDetail), new string[]{"IdContact", Id_Contact.ToString(), "Wizzard", isWizzard.ToString()});
		}
		public static void Redirect(Guid Id_Contact, bool isWizzard, bool backToDetail)
		{
			// The backToDetail flag travels under the short key "btd".
			Portal.Redirect(typeof (EditPersonDetail), new string[]{"IdContact", Id_Contact.ToString(), "Wizzard", isWizzard.ToString(), "btd", backToDetail.ToString()});
		}
		public static void Redirect(PortalModuleControl control, Guid Id_Contact)
		{
			// These overloads go through the module control's Redirect rather than
			// Portal.Redirect; with an empty array no parameters are passed.
			control.Redirect(typeof (EditPersonDetail), new string[]{"IdContact", Id_Contact.ToString()});
		}
		public static void Redirect(PortalModuleControl control)
		{
			control.Redirect(typeof (EditPersonDetail), new string[0]);
		}

		public static void Redirect(PortalModuleControl control,System.Collections.Hashtable contextParams)
		{
            control.Redirect(typeof(EditPersonDetail), contextParams);
		}

		#region added template methods
        protected internal override string GetStyleModifier()
		{
			return PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.DarkBlueStyle);
		}
		#endregion
	}
}
