/*
 * Maps one country row of a DataTable into an object with a Guid key, a name, an active flag, an
 * integer id exposed as ImportedId and a three-letter ISO code; only the name, the active flag and
 * the ISO code can change after construction.
 */
using System;
using System.Data;

/**
* Represents a Country
*/
namespace Contacts.PublicEntities {
	public class Country {
		protected Guid countryId = new Guid();
		protected System.String countryName;
		protected int id = 0;
		protected System.String isoCode3 = null;
		protected bool isActive = false;

		public Country() {
		}

		/// <summary>
		/// Reads the columns id_Country, Name, IsActive, id and isoCode3. A DBNull in Name or
		/// isoCode3 becomes an empty string, while a DBNull in any of the other three throws
		/// InvalidCastException.
		/// </summary>
		public Country(DataRow row) {
			countryId = (Guid)row["id_Country"];
			countryName = System.Convert.ToString(row["Name"]);
			isActive = System.Convert.ToBoolean(row["IsActive"]);

			id = System.Convert.ToInt32(row["id"]);
			isoCode3 = System.Convert.ToString(row["isoCode3"]);
		}

		/**
		* @return System.Guid
		*/
		public Guid CountryId {
			get {
				return countryId;
			}
		}
		/**
		* @return System.String
		*/
		public System.String CountryName {
			get {
				return countryName;
			}
			set {
				countryName = value;
			}
		}
		/**
		* @return bool
		*/
		public bool IsActive {
			get {
				return isActive;
			}
			set {
				isActive = value;
			}
		}
		/**
		* @return int
		*/
		public int ImportedId {
			get {
				return id;
			}
		}
		/**
		* @return System.String
		*/
		public System.String ISOCODE3 {
			get {
				return isoCode3;
			}
			set {
				isoCode3 = value;
			}
		}
	}
}
