/*
 * Email address value object that treats a missing or whitespace-only address as no email, in
 * which case GetInstance, GetBasicInstance and Normalize return null. The Address setter checks
 * the 100-character limit before storing. Equality and hashing ignore letter case under the
 * current culture.
 */
using System;
using System.Xml.Serialization;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	[Serializable]
	public class Email : IEmail
	{
		public enum EmailPropertiesMaxLength
		{
			AddressLength = 100
		}
		
		
		/// <summary>
		/// Several spellings share one underlying value. For example, Personal, home and HomeEmail
		/// all equal 2 and compare equal to Home.
		/// </summary>
		public enum PersonEmailTypes
		{
			Unspecified = 0,
			Office = 1,
			Home = 2,
			// spellings of the person pages
			None = Unspecified,
			Personal = Home,
			// spellings of the call-centre lead processing
			office = Office,
			home = Home,
			// spellings of the person web service
			Unchanged = Unspecified,
			OfficeEmail = Office,
			HomeEmail = Home
			}
		
		protected string address;

        public object GetInstance()
		{
			if (this.Address == null) return null;
			if (this.Address.Trim()=="") return null;
			return this;
		}

        public object GetBasicInstance()
        {
            if (this.Address == null) return null;
            if (this.Address.Trim() == "") return null;
            return this;
        }


		/// <summary>
		/// Unlike GetInstance, this also accepts a null email and returns null for it.
		/// </summary>
		protected internal static IEmail Normalize(IEmail normalizedEmail)
		{
			if (normalizedEmail == null ) return null;
			if (normalizedEmail.Address == null ) return null;
			if (normalizedEmail.Address.Trim() =="") return null;
			return normalizedEmail;
		}

		public Email()
		{
			this.address="";
		}

		/// <summary>
		/// A null sourceEmail throws NullReferenceException when its Address is read.
		/// </summary>
		public Email(IEmail sourceEmail)
		{
			this.address = StringLenVerifier.EmptyStringToNull(sourceEmail.Address);
		}
		
		public Email(string address)
		{
			this.address = StringLenVerifier.EmptyStringToNull(address);
		}
	
		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, (int)EmailPropertiesMaxLength.AddressLength,"Address");
				address = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public override string ToString()
		{
			if (address == null) return string.Empty;
			return address;
		}

		/// <summary>
		/// Only another Email can match. Two null addresses compare equal, because string.Compare
		/// treats them as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool retVal = true;
			if (obj==null)
				return false;
			if (obj is Email)
			{
				retVal &= string.Compare(this.address,((Email)obj).address,true)==0;
				return retVal;
			}
			return false;
		}
		/// <summary>
		/// CurrentCultureIgnoreCase matches the case-insensitive, culture-aware compare in Equals,
		/// so equal emails hash alike. A null address hashes like the empty string.
		/// </summary>
		public override int GetHashCode()
		{
			if (address==null) return "".GetHashCode();
			return StringComparer.CurrentCultureIgnoreCase.GetHashCode(address);
		}
	}
}
