using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// The designer half of FirmDetail: the firm comes from the query (Id_Contact), the handlers
	/// are wired, and the custom tabs of the database are added.
	/// </summary>
	public abstract partial class FirmDetail
	{
		/// <summary>
		/// A query Id_Contact that is not a Guid leaves the firm unloaded, without an error.
		/// </summary>
		private void InitializeComponent()
		{
			// The firm is loaded here already: OnInit hands it to the user-field loader.
			if (Request["Id_Contact"] != null && ASPNetPortal.Functions.IsConvertibleToGuid(Request["Id_Contact"]))
			{
				Id_Contact = new Guid(Request["Id_Contact"]);
				contact = (Ixleria.Torlafen.Contacts.PublicEntities.HeadQuarters)Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(Id_Contact);
			}

			foreach (Microsoft.Web.UI.WebControls.TabItem item in TabStrip_Detail.Items)
				if (item.ID == "TabSubs")
					TabSubs = (Microsoft.Web.UI.WebControls.Tab)item;

			this.Load += new EventHandler(this.Page_Load);
			foreach (Button button in new Button[] { ButtonShowTabs_4, ButtonShowTabs_7, ButtonShowTabs_8, ButtonShowTabs_9, ButtonShowTabs_10, ButtonShowTabs_11, ButtonShowTabs_12, ButtonShowTabs_13, ButtonShowTabs_14, ButtonShowTabs_15, ButtonShowTabs_23 })
				button.Click += new EventHandler(this.ButtonShowTabs_Click);
			this.ButtonRefresh.Command += new CommandEventHandler(this.ButtonRefresh_Command);
			this.ButtonControlDelete.ServerClick += new EventHandler(this.ButtonControlDelete_Click);
			this.ExportToCSVImageButtonExtended.Click += new ImageClickEventHandler(this.ExportToCSVImageButtonExtended_Click);
			this.ExportActivityToCSVImageButtonExtended.Click += new ImageClickEventHandler(this.ExportActivityToCSVImageButtonExtended_Click);
			this.ImageButtonRemovePrimaryHQ.Click += new ImageClickEventHandler(this.ImageButtonRemovePrimaryHQ_Click);
			this.ImageButtonCreatePhoneMessage.Click += new ImageClickEventHandler(this.ImageButtonCreatePhoneMessage_Click);
			this.ImageButtonCreateTask.Click += new ImageClickEventHandler(this.ImageButtonCreateTask_Click);
			this.ImageButtonCreateEvent.Click += new ImageClickEventHandler(this.ImageButtonCreateEvent_Click);
			this.ImageButtonDeleteEvent.Click += new ImageClickEventHandler(this.ImageButtonDeleteEvent_Click);
			this.ButtonCreatePersonWithHQ.Click += new ImageClickEventHandler(this.ButtonCreatePersonWithHQ_Click);
			this.ButtonAddPersonsToHQ.Click += new EventHandler(this.ButtonAddPersonsToHQ_Click);
			this.ButtonRemovePersonsFromHQ.Click += new ImageClickEventHandler(this.ButtonRemovePersonsFromHQ_Click);
			this.ButtonAddHQsToFirm.Click += new EventHandler(this.ButtonAddHQsToFirm_OnClick);
			this.ButtonRemoveHQsFromFirm.Click += new EventHandler(this.ButtonRemoveHQsFromFirm_OnClick);
			this.ButtonEditFirm.Command += new CommandEventHandler(this.GoToEditFirmDetailPage);
			this.ButtonNewCenter.Command += new CommandEventHandler(this.GoToEditFirmDetailPage);
			this.firms.CustomLoadFirms += new Firms.GetFirmsEventHandler(this.contacts_LoadFirms);
			AddCustomTabs();
		}
	}
}
