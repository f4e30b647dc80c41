using System;
using System.Data;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Address of a contact, as read from the database.
	/// </summary>
	[Serializable]
	public class Address : IAddress
	{
		/// <summary>
		/// Kind of an address. A firm has an office and a residency address, a person an office and
		/// a home address; the other names are the same kinds under the names callers use.
		/// </summary>
		public enum Type
		{
			Unchanged = 0,
			Office = 1,
			Residency = 2,
			Home = 3,
			BOTH = 4,
			OFFICE = Office,
			Working = Office,
			Visiting = Office,
			around = Office,
			RESIDENCY = Residency,
			Address = Residency,
			Mailing = Residency,
			Postal = Residency,
			PostOffice = Residency,
			HomeAddress = Home,
			Residential = Home
		}

		protected Guid id_Address;
		protected string street;
		protected string _ZIPCode;
		protected string city;
		protected string country;
		protected NullableGuid countryId;
		protected string note;

		public Address()
		{
			this.id_Address = Guid.Empty;
			this.countryId = NullableGuid.Null;
		}

		public Address(Guid id_Address, string zipCode, string city, string country, NullableGuid countryId, string note, string street)
		{
			this.id_Address = id_Address;
			this._ZIPCode = StringLenVerifier.EmptyStringToNull(zipCode);
			this.city = StringLenVerifier.EmptyStringToNull(city);
			this.country = StringLenVerifier.EmptyStringToNull(country);
			this.countryId = countryId == null ? NullableGuid.Null : countryId;
			this.note = StringLenVerifier.EmptyStringToNull(note);
			this.street = StringLenVerifier.EmptyStringToNull(street);
		}

		/// <summary>
		/// Address from a row of the contact's address table (id_Address, Street, ZIPCode, City,
		/// Country, id_Country, Note).
		/// </summary>
		public Address(DataRow row)
			: this((Guid)row["id_Address"], row["ZIPCode"].ToString(), row["City"].ToString(), row["Country"].ToString(),
				(NullableGuid)Functions.GetValueFromDataRow(row, "id_Country", typeof(NullableGuid)), row["Note"].ToString(), row["Street"].ToString())
		{
		}

		/// <summary>
		/// An address without street, ZIP code, city and note counts as none (null).
		/// </summary>
		protected internal static IAddress Normalize(IAddress address)
		{
			if (address == null) return null;
			if (StringLenVerifier.EmptyStringToNull(address.Street) == null && StringLenVerifier.EmptyStringToNull(address.ZIPCode) == null
				&& StringLenVerifier.EmptyStringToNull(address.City) == null && StringLenVerifier.EmptyStringToNull(address.Note) == null)
				return null;
			return address;
		}

		public Guid Id_Address
		{
			get { return id_Address; }
		}

		public string Street
		{
			get { return street; }
		}

		public string ZIPCode
		{
			get { return _ZIPCode; }
		}

		public string City
		{
			get { return city; }
		}

		public string Country
		{
			get { return country; }
		}

		public NullableGuid CountryId
		{
			get { return countryId; }
		}

		public string Note
		{
			get { return note; }
		}

		public override string ToString()
		{
			string zipCity = (_ZIPCode + " " + city).Trim();
			string result = street == null ? "" : street;
			if (zipCity.Length > 0) result = result.Length > 0 ? result + ", " + zipCity : zipCity;
			return result;
		}
	}
}
