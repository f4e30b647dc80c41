using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixleria.Core;

namespace Dorledex.DesktopModules.Customization
{
	/// <summary>
	/// Edit page of the user fields of one entity (query ExternalType, ExternalId): the user-field
	/// loader in Edit mode, each field in its editor control; Save stores the values (a required
	/// field left empty is refused by its editor) and returns to GoBackUrl. Reached from the user
	/// fields shown on the firm, person and business opportunity detail.
	/// </summary>
	public class EditUserFields : ASPNetPortal.Portal
	{
		protected HtmlGenericControl title;
		protected UserFieldsLoaderControl UserFieldsLoader;
		protected Button ButtonSave;
		protected Button ButtonCancel;

		public static string GetRedirectURL(IKeyEntity entity, string goBackUrl)
		{
			return ASPNetPortal.Portal.GetRedirectURL(typeof(EditUserFields), "ExternalType", entity.ExternalType.ToString(), "ExternalId", entity.PrimaryId, "GoBackUrl", System.Web.HttpUtility.UrlEncode(goBackUrl));
		}

		private void GoBack()
		{
			string goBackUrl = Request["GoBackUrl"];
			Response.Redirect(goBackUrl == null || goBackUrl.Length == 0 ? "~/Default.aspx" : goBackUrl);
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			if (!IsValid)
				return;
			UserFieldsLoader.SaveUserFields();
			GoBack();
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			GoBack();
		}

		protected override void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			ButtonCancel.Click += new EventHandler(ButtonCancel_Click);
			base.OnInit(e);

			title.InnerText = GetTitle("CUSTOMIZATION_EditUserFields_Title");
			ButtonSave.Text = _["CUSTOMIZATION_EditUserFields_Save"];
			ButtonCancel.Text = _["CUSTOMIZATION_EditUserFields_Cancel"];
			ExternalTypes externalType = (ExternalTypes)int.Parse(Request["ExternalType"]);
			UserFieldsLoader.DisplayMode = DisplayMode.Edit;
			UserFieldsLoader.GetUserFields(new KeyEntity(Request["ExternalId"], externalType), externalType);
		}
	}
}
