using System;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

namespace Dorledex.DesktopModules.Contacts
{
	/// <summary>
	/// The undeleted persons of the firm (centre) FirmID; AllPersons lists them as IBasicPerson items.
	/// </summary>
	public abstract class PersonsForFirm : ASPNetPortal.PortalModuleControl
	{
		public Dorledex.Components.UserControls.SuperListingControl AllPersons;

		private Guid firmID = Guid.Empty;

		public Guid FirmID
		{
			get { return firmID; }
			set { firmID = value; }
		}

		/// <summary>A list that is not editable is shown with its functions turned off.</summary>
		public bool Editable
		{
			get { return AllPersons.Enabled; }
			set { AllPersons.Enabled = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			BasicPersonSearchExample example = new BasicPersonSearchExample();
			example.IsDeleted = new NullableBool(false);
			AllPersons.DataSource = ContactServices.FindPersonsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Common, null, null, firmID.ToString());
			AllPersons.DataBind();
		}
	}
}
