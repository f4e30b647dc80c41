using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of basic entity
	/// </summary>
	#endregion
	public interface IBasicPersonSearchExample : IBasicContactSearchExample
	{
		#region docs
		/// <summary>
		/// Sex of person
		/// </summary>
		#endregion
		NullableByte Sex { get; set; }

		#region docs
		/// <summary>
		/// Type of contact
		/// </summary>
		#endregion
		byte Type { get; }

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
		string Salutation { get; set; }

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
		/// Primary office phone number
		/// </summary>
		#endregion
		string OfficePhoneNumber { get; set; }

		#region docs
		/// <summary>
		/// Primary mobile phone number
		/// </summary>
		#endregion
		string MobilePhoneNumber { get; set; }

		#region docs
		/// <summary>
		/// Primary home phone number
		/// </summary>
		#endregion
		string HomePhoneNumber { get; set; }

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
		string OfficeEmailAddress { get; set; }

		#region docs
		/// <summary>
		/// Primary home email address
		/// </summary>
		#endregion
		string HomeEmailAddress { get; set; }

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
		string OfficeWWW { get; set; }

		#region docs
		/// <summary>
		/// Primary personal WWW address
		/// </summary>
		#endregion
		string PersonalWWW { get; set; }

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
		NullableBool IsPreferred { get; set; }
	}
}
