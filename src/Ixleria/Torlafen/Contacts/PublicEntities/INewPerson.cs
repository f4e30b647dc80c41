using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for new persons
	/// </summary>
	#endregion
	public interface INewPerson
		: INewContact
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
		/// Primary key of TitleBefore
		/// </summary>
		#endregion
		NullableGuid TitleBeforeId { get; set; }

		#region docs
		/// <summary>
		/// Primary key of TitleAfter
		/// </summary>
		#endregion
		NullableGuid TitleAfterId { get; set; }

		#region docs
		/// <summary>
		/// Title before name as just simple string
		/// </summary>
		#endregion
		string TitleBefore { get; set; }

		#region docs
		/// <summary>
		/// Title after name as just simple string
		/// </summary>
		#endregion
		string TitleAfter { get; set; }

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
		/// Office phone number
		/// </summary>
		#endregion
		INewPhone OfficePhone { get; set; }
		
		#region docs
		/// <summary>
		/// Mobile phone number
		/// </summary>
		#endregion
		INewPhone MobilePhone { get; set; }
		
		#region docs
		/// <summary>
		/// Home phone number
		/// </summary>
		#endregion
		INewPhone HomePhone { get; set; }

		#region docs
		/// <summary>
		/// Primary phone of type
		/// </summary>
		#endregion
		Phone.PersonPhoneTypes PrimaryPhoneType { get; set; }

		#region docs
		/// <summary>
		/// Office email address
		/// </summary>
		#endregion
		INewEmail OfficeEmail { get; set; }

		#region docs
		/// <summary>
		/// Home email address
		/// </summary>
		#endregion
		INewEmail HomeEmail { get; set; }

		#region docs
		/// <summary>
		/// Primary email type
		/// </summary>
		#endregion
		Email.PersonEmailTypes PrimaryEmailType { get; set; }

		#region docs
		/// <summary>
		/// New Office WWW address
		/// </summary>
		#endregion
		INewWWW OfficeWWW { get; set; }

		#region docs
		/// <summary>
		/// New Personal WWW address
		/// </summary>
		#endregion
		INewWWW PersonalWWW { get; set; }

		#region docs
		/// <summary>
		/// Primary WWW address type
		/// </summary>
		#endregion
		WWW.PersonWWWTypes PrimaryWWWType { get; set; }

		#region docs
		/// <summary>
		/// New Office address
		/// </summary>
		#endregion
		INewAddress OfficeAddress { get; set; }

		#region docs
		/// <summary>
		/// New Home address
		/// </summary>
		#endregion
		INewAddress HomeAddress { get; set; }

		#region docs
		/// <summary>
		/// Is person preferred by someone?
		/// </summary>
		#endregion
		bool IsPreferred { get; set; }

		#region docs
		/// <summary>
		/// Primary keys of superior HQs
		/// </summary>
		#endregion
		Guid[] SuperiorHQsPrimaryKeys { get; set; }
	}
}
