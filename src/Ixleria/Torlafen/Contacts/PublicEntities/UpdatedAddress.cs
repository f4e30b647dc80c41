/*
 * An editable address. It passes its fields, or those of another IAddress, to the Address base. It
 * defines setters for street, ZIP code, city and note that check length and convert empties to
 * null, while the country id is set without checks.
 */
using System;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{

	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	
	public class UpdatedAddress : Address, IUpDatedAddress
	{
		public UpdatedAddress(Guid id_Address, string zipCode, string city, string country,NullableGuid countryId, string note, string street)
			:base(id_Address,zipCode,city,country,countryId,note,street)
		{
			
		}

		/// <summary>
		/// Copies each field from sourceAddress, so a null source throws NullReferenceException.
		/// </summary>
		public UpdatedAddress(IAddress sourceAddress)
			:base(sourceAddress.Id_Address,sourceAddress.ZIPCode,sourceAddress.City,sourceAddress.Country,sourceAddress.CountryId,sourceAddress.Note,sourceAddress.Street)
		{

		}

		#region Properties
		public string Street
		{
			get
			{
				return street;
			}
			set
			{
				// The limits are 60 characters for the street, 8 for the ZIP code, 50 for the city
				// and 150 for the note.
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 60,"Street");
				street = StringLenVerifier.EmptyStringToNull(value);
			}
		}
		public string ZIPCode
		{
			get
			{
				return _ZIPCode;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 8,"ZIPCode");
				_ZIPCode = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string City
		{
			get
			{
				return city;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 50,"City");
				city = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		/// <summary>
		/// Stored as given, with no validation.
		/// </summary>
		public NullableGuid  CountryId
		{
			get { return countryId;	}
			set{countryId = value;}

		}

		public  string Note
		{
			get
			{
				return note;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 150,"Note");
				note = StringLenVerifier.EmptyStringToNull(value);
			}
		}
		#endregion
	}

}
