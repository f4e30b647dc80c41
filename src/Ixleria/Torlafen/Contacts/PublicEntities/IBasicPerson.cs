using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of basic entity
	/// </summary>
	#endregion
	public interface IBasicPerson
		: IBasicContactWithName
	{
		#region docs
		/// <summary>
		/// Is person agent?
		/// </summary>
		#endregion
		bool IsAgent { get; set; }

		#region docs
		/// <summary>
		/// Is person interested in TALTERIA-News
		/// </summary>
		#endregion
		bool IsTALTERIANewsWanted { get; set; }

		#region docs
		/// <summary>
		/// Sex of person
		/// </summary>
		#endregion
		BasicPerson.SexTypes Sex { get; set; }

		#region docs
		/// <summary>
		/// Title before name as just simple string
		/// </summary>
		#endregion
		string TitleBefore { get; set; }

		#region docs
		/// <summary>
		/// Primary key of TitleBefore
		/// </summary>
		#endregion
		NullableGuid TitleBeforeId { get; set; }

		#region docs
		/// <summary>
		/// Title after name as just simple string
		/// </summary>
		#endregion
		string TitleAfter { get; set; }

		#region docs
		/// <summary>
		/// Primary key of TitleAfter
		/// </summary>
		#endregion
		NullableGuid TitleAfterId { get; set; }

		#region docs
		/// <summary>
		/// Salutation as just simple string (computed from sex and based on SalutatonId)
		/// </summary>
		#endregion
		string Salutation { get; }

		#region docs
		/// <summary>
		/// Primary key of Salutation
		/// </summary>
		#endregion
		NullableGuid SalutationId { get; set; }

		#region docs
		/// <summary>
		/// First name
		/// </summary>
		#endregion
		string FirstName { get; set; }

		#region docs
		/// <summary>
		/// Name of person to order (e.g.: Jones, John)
		/// </summary>
		#endregion
		string NewNameToOrder { get; set; }

		#region docs
		/// <summary>
		/// Last name
		/// </summary>
		#endregion
		string LastName { get; set; }

		#region docs
		/// <summary>
		/// Date of birth
		/// </summary>
		#endregion
		NullableDateTime BirthDate { get; set; }

		#region docs
		/// <summary>
		/// Name day
		/// </summary>
		#endregion
		NullableDateTime NameDay { get; set; }

		#region docs
		/// <summary>
		/// Position
		/// </summary>
		#endregion
		string Position { get; set; }

		#region docs
		/// <summary>
		/// Primary office phone number
		/// </summary>
		#endregion
		IPrimaryPhone OfficePhone { get; set; }

		#region docs
		/// <summary>
		/// Primary mobile phone number
		/// </summary>
		#endregion
		IPrimaryPhone MobilePhone { get; set; }

		#region docs
		/// <summary>
		/// Primary home phone number
		/// </summary>
		#endregion
		IPrimaryPhone HomePhone { get; set; }

		#region docs
		/// <summary>
		/// Primary phone of type
		/// </summary>
		#endregion
		Phone.PersonPhoneTypes PrimaryPhoneType { get; set; }

		#region docs
		/// <summary>
		/// Primary office email address
		/// </summary>
		#endregion
		IPrimaryEmail OfficeEmail { get; set; }

		#region docs
		/// <summary>
		/// Primary home email address
		/// </summary>
		#endregion
		IPrimaryEmail HomeEmail { get; set; }

		#region docs
		/// <summary>
		/// Primary email type
		/// </summary>
		#endregion
		Email.PersonEmailTypes PrimaryEmailType { get; set; }

		#region docs
		/// <summary>
		/// Primary office WWW address
		/// </summary>
		#endregion
		IPrimaryWWW OfficeWWW { get; set; }

		#region docs
		/// <summary>
		/// Primary personal WWW address
		/// </summary>
		#endregion
		IPrimaryWWW PersonalWWW { get; set; }

		#region docs
		/// <summary>
		/// Primary WWW address type
		/// </summary>
		#endregion
		WWW.PersonWWWTypes PrimaryWWWType { get; set; }

		#region docs
		/// <summary>
		/// Primary key of Office address
		/// </summary>
		#endregion
		NullableGuid Id_OfficeAddress { get; }

		#region docs
		/// <summary>
		/// Primary key of Home address
		/// </summary>
		#endregion
		NullableGuid Id_HomeAddress { get; }

		#region docs
		/// <summary>
		/// Is person preferred by someone?
		/// </summary>
		#endregion
		bool IsPreferred { get; set; }

		#region docs
		/// <summary>
		/// Name of person as just simple string
		/// </summary>
		#endregion
		string PersonName { get; }
	}
}
