namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Support;

	/// <summary>
	/// A listing of persons that its host fills (CustomLoadPersons), e.g. the contact persons of a
	/// business opportunity; without one, all undeleted persons (of FirmId when set) less ExcludedIds.
	/// </summary>
	public abstract class Persons : ASPNetPortal.PortalModuleControl
	{
		public delegate IBasicPerson[] GetPersonsEventHandler();

		public Dorledex.Components.UserControls.SuperListingControl AllPersons;

		/// <summary>Gives the persons to list.</summary>
		public event GetPersonsEventHandler CustomLoadPersons;

		public Guid[] ExcludedIds;

		/// <summary>Only the persons of this firm (its id as text) when set.</summary>
		public string FirmId;

		public bool SpecialFunctionsVisible
		{
			get { return AllPersons.SpecialFunctionsVisible; }
			set { AllPersons.SpecialFunctionsVisible = value; }
		}

		public int PageSize
		{
			get { return AllPersons.PageSize; }
			set { AllPersons.PageSize = value; }
		}

		/// <summary>
		/// Lists the persons the host gives, or the undeleted persons less ExcludedIds.
		/// </summary>
		public void BindListingControl()
		{
			if (CustomLoadPersons != null)
				AllPersons.DataSource = CustomLoadPersons();
			else
			{
				BasicPersonSearchExample example = new BasicPersonSearchExample();
				example.IsDeleted = new NullableBool(false);
				AllPersons.DataSource = Ixleria.Torlafen.Contacts.Services.Contacts.FindPersonsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Common, null, ExcludedIds, FirmId);
			}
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
