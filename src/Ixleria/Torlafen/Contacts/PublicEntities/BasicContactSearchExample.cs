using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Example of a searched contact (firm, centre or person); Type holds the wanted contact
	/// types (values of Contact.ContactTypes), none for all.
	/// </summary>
	[Serializable]
	public class BasicContactSearchExample : IBasicContactSearchExample
	{
		protected string name;
		protected string emailAddress;
		protected int[] type;
		protected int omegaId;
		protected NullableBool isDeleted = NullableBool.Null;

		public string Name { get { return name; } set { name = value; } }
		public string EmailAddress { get { return emailAddress; } set { emailAddress = value; } }
		public int[] Type { get { return type; } set { type = value; } }
		public int OmegaId { get { return omegaId; } set { omegaId = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableBool IsDeleted { get { return isDeleted; } set { isDeleted = value; } }
	}

	/// <summary>
	/// Example of a searched firm or centre.
	/// </summary>
	[Serializable]
	public class BasicHQSearchExample : BasicContactSearchExample, IBasicHQSearchExample
	{
		protected string _ICO;
		protected string category;

		public string ICO { get { return _ICO; } set { _ICO = value; } }
		public string Category { get { return category; } set { category = value; } }
	}

	/// <summary>
	/// Example of a searched firm.
	/// </summary>
	[Serializable]
	public class BasicFirmSearchExample : BasicHQSearchExample, IBasicFirmSearchExample
	{
	}

	/// <summary>
	/// Example of a searched centre.
	/// </summary>
	[Serializable]
	public class CenterSearchExample : BasicHQSearchExample
	{
	}
}
