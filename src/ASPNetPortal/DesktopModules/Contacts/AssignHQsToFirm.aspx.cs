namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Support;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// Firm wizard step 3 (or assign only): puts the selected firms and centres under the firm
	/// (IdContact), i.e. makes it their primary firm.
	/// </summary>
	public class AssignHQsToFirm : Dorledex.Portal
	{
		protected Firms AllHQs;
		protected Button ButtonAssign;
		protected Button ButtonPreviousStep;
		protected Button ButtonFinish;
		protected Panel PanelForFirmWizzard;

		private Guid FirmId
		{
			// Guid.Empty when IdContact is missing or not a Guid.
			get { return ASPNetPortal.Functions.IsConvertibleToGuid(Request["IdContact"]) ? new Guid(Request["IdContact"]) : Guid.Empty; }
		}

		public static void Redirect(Guid idFirm, bool isWizzard, NullableGuid idPrimaryHQ)
		{
			// A null primary firm travels as "", which is read back as NullableGuid.Null.
			Portal.Redirect(typeof(AssignHQsToFirm), "IdContact", idFirm.ToString(), "Wizzard", isWizzard.ToString(),
				"IdPrimaryHQ", idPrimaryHQ == NullableGuid.Null ? string.Empty : idPrimaryHQ.ToString());
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonAssign.Click += new EventHandler(ButtonAssign_Click);
			ButtonPreviousStep.Click += new EventHandler(ButtonPreviousStep_Click);
			ButtonFinish.Click += new EventHandler(ButtonFinish_Click);
			// The firm is left out of its own choice list, so it cannot be put under itself.
			AllHQs.ExcludedIds = new Guid[] { FirmId };
			base.OnInit(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// An exact match with "True", the text of true.ToString().
			PanelForFirmWizzard.Visible = Request["Wizzard"] == true.ToString();
			ButtonAssign.Text = _["CONTACTS_AssignHQsToFirm_Assign"];
			ButtonPreviousStep.Text = _["CONTACTS_AssignHQsToFirm_PreviousStep"];
			ButtonFinish.Text = _["CONTACTS_AssignHQsToFirm_Finish"];
		}

		private void AssignHQs()
		{
			// Ids that are not Guids are skipped without notice.
			foreach (string id in AllHQs.SelectedIDs)
				if (ASPNetPortal.Functions.IsConvertibleToGuid(id))
					ContactServices.SetPrimaryHQForContact(new Guid(id), new NullableGuid(FirmId), false);
		}

		private void ButtonAssign_Click(object sender, EventArgs e)
		{
			AssignHQs();
			ShowFirmDetail.Redirect(FirmId);
		}

		private void ButtonPreviousStep_Click(object sender, EventArgs e)
		{
			// The selection is saved when going back too, so it is not lost.
			AssignHQs();
			ChoosePrimaryHQForContact.Redirect(FirmId, true, ASPNetPortal.Functions.IsConvertibleToGuid(Request["IdPrimaryHQ"])
				? new NullableGuid(new Guid(Request["IdPrimaryHQ"])) : NullableGuid.Null);
		}

		private void ButtonFinish_Click(object sender, EventArgs e)
		{
			AssignHQs();
			ShowFirmDetail.Redirect(FirmId);
		}
	}
}
