namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using System.Data;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using TALTERIA.CRM.ABRA.Services;

	/// <summary>
	///		The ABRA invoicing requests of the firm, one-off and periodical: a new one of each kind
	///		and the chosen one open in CreateInvoice.
	/// </summary>
	public class InvoicingListControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl InvoicingList;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonNewInvoicing;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonNewPeriodicalInvoicing;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonDetailInvoicing;
		protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;

		private HeadQuarters contact;

		public HeadQuarters Contact
		{
			get { return contact; }
			set { contact = value; }
		}

		/// <summary>
		/// Lists the one-off and periodical requests in one table. A hidden control, or one without
		/// a contact, queries nothing and leaves the list as it was.
		/// </summary>
		public override void DataBind()
		{
			if (!Visible || Contact == null)
				return;
			DataTable invoicing = Invoicing.GetInvoicingByFirm(Contact.Id_Contact, false);
			// DataTable.Merge adds the periodical rows to the one-off table. If the table has a
			// primary key, a row with a matching key is merged into the existing row instead of
			// being added.
			invoicing.Merge(Invoicing.GetInvoicingByFirm(Contact.Id_Contact, true));
			InvoicingList.DataSource = invoicing;
			InvoicingList.DataBind();
			base.DataBind();
		}

		protected override void OnInit(EventArgs e)
		{
			// Moves the function buttons into the list's OtherFunctions area.
			Dorledex.Components.Functions.AddControlsToChildControlsCollection(InvoicingList.OtherFunctions, FunctionPanel);
			ImageButtonNewInvoicing.Click += new System.Web.UI.ImageClickEventHandler(ImageButtonNewInvoicing_Click);
			ImageButtonNewPeriodicalInvoicing.Click += new System.Web.UI.ImageClickEventHandler(ImageButtonNewPeriodicalInvoicing_Click);
			ImageButtonDetailInvoicing.Click += new System.Web.UI.ImageClickEventHandler(ImageButtonDetailInvoicing_Click);
			InvoicingList.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(InvoicingList_ItemDoubleClicked);
			base.OnInit(e);
		}

		private void ImageButtonNewInvoicing_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Contact is a plain field and is not kept across postbacks, so the owner must set it
			// on every request before these handlers run.
			CreateInvoice.Redirect(Contact.Id_Contact, false);
		}

		private void ImageButtonNewPeriodicalInvoicing_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CreateInvoice.Redirect(Contact.Id_Contact, true);
		}

		private void ImageButtonDetailInvoicing_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Without a selected row the button does nothing. The selected id must parse as an
			// int.
			if (InvoicingList.SelectedIDs.Length > 0)
				CreateInvoice.Redirect(Contact.Id_Contact, int.Parse(InvoicingList.SelectedId));
		}

		private void InvoicingList_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
		{
			CreateInvoice.Redirect(Contact.Id_Contact, int.Parse(e.PrimaryKeyValue.ToString()));
		}
	}
}
