using System;
using System.Collections;
using Talteria.CRM.Contacts.Business;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page to create or edit a firm or centre (the firm wizard's first step) with its form,
	/// EditFirmDetailControl.
	/// </summary>
	public class EditFirmDetail : ASPNetPortal.Portal
	{
		protected EditFirmDetailControl EditFirmDetailControl;
		protected System.Web.UI.WebControls.Label LabelStep;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			LabelStep.Text = _["CONTACTS_EditFirmDetail_Step"];
			LabelStep.Visible = EditFirmDetailControl.EditedFirm == null && string.Compare(Request["Wizzard"], true.ToString(), true) == 0
				&& Request["ContactType"] != ContactType.Center.Value.ToString();
		}

		public static void Redirect(PortalModuleControl control, Hashtable parameters)
		{
			control.Redirect(typeof(EditFirmDetail), parameters);
		}

		/// <summary>A new contact of the kind given, under the primary headquarters idPrimaryHQ.</summary>
		public static void Redirect(ContactType contactType, Guid idPrimaryHQ, string goBackUrl)
		{
			Portal.Redirect(typeof(EditFirmDetail), "ContactType", contactType.Value.ToString(), "IdPrimaryHQ", idPrimaryHQ.ToString(), "Wizzard", "true", "GoBackUrl", goBackUrl);
		}

		public static void Redirect(ContactType contactType, Guid idPrimaryHQ)
		{
			Redirect(contactType, idPrimaryHQ, string.Empty);
		}

		/// <summary>The contact Id_Contact, in the wizard or not.</summary>
		public static void Redirect(Guid Id_Contact, bool isWizzard)
		{
			Portal.Redirect(typeof(EditFirmDetail), "IdContact", Id_Contact.ToString(), "Wizzard", isWizzard.ToString());
		}
	}
}
