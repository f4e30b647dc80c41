using Ixleria.Torlafen.Contacts.PublicEntities;

namespace Talteria.CRM.Contacts.Business
{
	/// <summary>
	/// The kinds of contact (firm, person, centre); Value is the number stored in Contact.ContactType
	/// and sent in the query key ContactType.
	/// </summary>
	public class ContactType
	{
		public static readonly ContactType Firm = new ContactType((byte)Contact.ContactTypes.Firm, "firm");
		public static readonly ContactType Person = new ContactType((byte)Contact.ContactTypes.Person, "person");
		public static readonly ContactType Center = new ContactType((byte)Contact.ContactTypes.Center, "center");

		private readonly byte value;
		private readonly string imageName;

		private ContactType(byte value, string imageName)
		{
			this.value = value;
			this.imageName = imageName;
		}

		public byte Value
		{
			get { return value; }
		}

		/// <summary>
		/// The image that marks the primary contact of this kind in a list (HTML).
		/// </summary>
		public string CreatePrimaryImage()
		{
			return "<img src=\"" + ASPNetPortal.Functions.GetCurrentImagesFolder + "/primary_" + imageName + ".gif\" border=\"0\" />";
		}
	}
}
