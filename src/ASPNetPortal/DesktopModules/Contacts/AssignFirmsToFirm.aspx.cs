using System;
using System.Collections;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Page to link more firms to a firm (Id_Contact; the firm detail's subsidiaries): puts the
	/// selected firms and centres under it (it becomes their primary firm) and goes back.
	/// </summary>
	public class AssignFirmsToFirm : ASPNetPortal.Portal
	{
		protected Firms AllHQs;
		protected Button ButtonAssign;
		protected ASPNetPortal.Components.WebControls.GoBackButtonControl GoBackButtonControl;

		private Guid FirmId
		{
			get { return new Guid(Request[FirmDetail.Id_ContactSettingKey]); }
		}

		public static void Redirect(PortalModuleControl control, Hashtable parameters)
		{
			control.Redirect(typeof(AssignFirmsToFirm), parameters);
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonAssign.Click += new EventHandler(ButtonAssign_Click);
			AllHQs.AllFirms.MaximumOfSelectedItems = -1;
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// the firm itself and those already under it are not offered
			ArrayList excluded = new ArrayList();
			excluded.Add(FirmId);
			IHeadQuarters firm = ContactServices.GetHeadquartersById(FirmId);
			if (firm != null && firm.Id_PrimaryHQ != null && !firm.Id_PrimaryHQ.IsNull)
				excluded.Add(firm.Id_PrimaryHQ.ToGuid());
			if (firm is IFirm)
				foreach (IBasicFirm subordinated in ((IFirm)firm).Firms)
					excluded.Add(subordinated.Id_Contact);
			if (firm != null)
				foreach (IBasicCenter center in firm.Centers)
					excluded.Add(center.Id_Contact);
			AllHQs.ExcludedIds = (Guid[])excluded.ToArray(typeof(Guid));
			base.OnLoad(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ButtonAssign.Text = _["CONTACTS_AssignFirmsToFirm_Assign"];
			ButtonAssign.Enabled = AllHQs.SelectedIDs.Length > 0;
		}

		private void ButtonAssign_Click(object sender, EventArgs e)
		{
			foreach (string id in AllHQs.SelectedIDs)
				if (ASPNetPortal.Functions.IsConvertibleToGuid(id))
					ContactServices.SetPrimaryHQForContact(new Guid(id), new NullableGuid(FirmId), false);
			GoBack();
		}
	}
}
