namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using Ixleria.Torlafen.Contacts.PublicEntities;

	/// <summary>
	/// A listing of persons that its host fills (CustomLoadPersons), e.g. the contact persons of a
	/// business opportunity.
	/// </summary>
	public abstract class Persons : ASPNetPortal.PortalModuleControl
	{
		public delegate IBasicPerson[] GetPersonsEventHandler();

		public Dorledex.Components.UserControls.SuperListingControl AllPersons;

		/// <summary>Gives the persons to list.</summary>
		public event GetPersonsEventHandler CustomLoadPersons;

		/// <summary>
		/// Lists the persons the host gives (none without a host).
		/// </summary>
		public void BindListingControl()
		{
			AllPersons.DataSource = CustomLoadPersons == null ? new IBasicPerson[0] : CustomLoadPersons();
			AllPersons.DataBind();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Visible)
				BindListingControl();
		}
	}
}
