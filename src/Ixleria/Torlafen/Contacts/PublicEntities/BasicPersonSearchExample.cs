using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Example of a searched person.
	/// </summary>
	[Serializable]
	public class BasicPersonSearchExample : BasicContactSearchExample, IBasicPersonSearchExample
	{
		/// <summary>
		/// Fields left at their Null defaults or at null are not filled in, so they put no
		/// condition on the search.
		/// </summary>
		protected NullableByte sex = NullableByte.Null;
		protected string titleBefore, titleAfter, salutation, firstName, lastName, position;
		protected NullableGuid titleBeforeId = NullableGuid.Null, titleAfterId = NullableGuid.Null, salutationId = NullableGuid.Null;
		protected NullableDateTime birthDate = NullableDateTime.Null, nameDay = NullableDateTime.Null;
		protected string officePhoneNumber, mobilePhoneNumber, homePhoneNumber, officeEmailAddress, homeEmailAddress, officeWWW, personalWWW;
		/// <summary>
		/// These enum fields have no initializer, so they start at the enum's zero value.
		/// </summary>
		protected Phone.PersonPhoneTypes primaryPhoneType;
		protected Email.PersonEmailTypes primaryEmailType;
		protected WWW.PersonWWWTypes primaryWWWType;
		protected NullableBool isPreferred = NullableBool.Null;

		public BasicPersonSearchExample()
		{
		}

		/// <summary>
		/// Implemented explicitly and fixed to the person type. It is reached only through
		/// IBasicPersonSearchExample, cannot be set, and does not collide with other Type members.
		/// </summary>
		byte IBasicPersonSearchExample.Type { get { return (byte)Contact.ContactTypes.Person; } }
		/// <summary>
		/// XmlSerializer skips this and every other XmlIgnore property here, so after an XML round
		/// trip they are back at their Null defaults.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public NullableByte Sex { get { return sex; } set { sex = value; } }
		public string TitleBefore { get { return titleBefore; } set { titleBefore = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableGuid TitleBeforeId { get { return titleBeforeId; } set { titleBeforeId = value; } }
		public string TitleAfter { get { return titleAfter; } set { titleAfter = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableGuid TitleAfterId { get { return titleAfterId; } set { titleAfterId = value; } }
		public string Salutation { get { return salutation; } set { salutation = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableGuid SalutationId { get { return salutationId; } set { salutationId = value; } }
		public string FirstName { get { return firstName; } set { firstName = value; } }
		public string LastName { get { return lastName; } set { lastName = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableDateTime BirthDate { get { return birthDate; } set { birthDate = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableDateTime NameDay { get { return nameDay; } set { nameDay = value; } }
		public string Position { get { return position; } set { position = value; } }
		public string OfficePhoneNumber { get { return officePhoneNumber; } set { officePhoneNumber = value; } }
		public string MobilePhoneNumber { get { return mobilePhoneNumber; } set { mobilePhoneNumber = value; } }
		public string HomePhoneNumber { get { return homePhoneNumber; } set { homePhoneNumber = value; } }
		public Phone.PersonPhoneTypes PrimaryPhoneType { get { return primaryPhoneType; } set { primaryPhoneType = value; } }
		public string OfficeEmailAddress { get { return officeEmailAddress; } set { officeEmailAddress = value; } }
		public string HomeEmailAddress { get { return homeEmailAddress; } set { homeEmailAddress = value; } }
		public Email.PersonEmailTypes PrimaryEmailType { get { return primaryEmailType; } set { primaryEmailType = value; } }
		public string OfficeWWW { get { return officeWWW; } set { officeWWW = value; } }
		public string PersonalWWW { get { return personalWWW; } set { personalWWW = value; } }
		public WWW.PersonWWWTypes PrimaryWWWType { get { return primaryWWWType; } set { primaryWWWType = value; } }
		/// <summary>
		/// Always Null and without a setter, so an address id is never part of a person search.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public NullableGuid Id_OfficeAddress { get { return NullableGuid.Null; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableGuid Id_HomeAddress { get { return NullableGuid.Null; } }
		[System.Xml.Serialization.XmlIgnore]
		public NullableBool IsPreferred { get { return isPreferred; } set { isPreferred = value; } }
	}
}
