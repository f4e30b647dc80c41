namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Services;

	/// <summary>
	/// The print-out printed: its id (kept in the view state after the first request, else the query's
	/// printOutId) and the example of its search; the buttons' texts.
	/// </summary>
	public partial class PrintSettings
	{
		private void GetQueryStringParams()
		{
			string id = ViewState["PrintOutId"] as string;
			if (id == null)
				id = Request.QueryString["printOutId"];
			printOutGUID = id == null ? Guid.Empty : new Guid(id);
			PrintOut printOut = PrintOuts.GetPrintOutById(printOutGUID);
			searchExample = printOut == null ? null : printOut.SearchCriteria;
		}

		protected override void OnPreRender(EventArgs e)
		{
			PreviewButton.Text = _["CONTACTS_PrintSettings_Preview"];
			PrintButton.Text = _["CONTACTS_PrintSettings_Print"];
			base.OnPreRender(e);
		}
	}
}
