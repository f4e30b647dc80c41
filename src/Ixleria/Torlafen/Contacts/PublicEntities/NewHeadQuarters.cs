/*
 * Extends a new contact with the data of a headquarters being created: the ICO and DIC
 * identifiers, residency and office addresses, phone, email, web address, names, and the keys of
 * subordinate centers and persons. String setters verify a maximum length and turn empties into
 * null. Contact-channel setters pass their value through the matching Normalize method.
 */
using System;
using System.Runtime.CompilerServices;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public  abstract class NewHeadQuarters : NewContact , INewHeadQuarters 
	{
		protected string _ICO;
		protected string _DIC;
		protected INewAddress residencyAddress;
		protected INewAddress officeAddress;
		protected INewPhone phone;
		protected INewEmail email;
		protected INewWWW www;
		protected string name;
		protected string businessName;
		protected Guid[]  subOrdinateCentersPrimaryKeys;
		protected Guid[]  subOrdinatePersonsPrimaryKeys;

		
		/// <summary>
		/// BusinessName is not assigned here and starts as null. Both subordinate key lists start
		/// empty.
		/// </summary>
		public NewHeadQuarters():base()
		{
			_ICO = null;
			_DIC = null;
			email = null;
			name = null;
			officeAddress = null;
			phone = null;
			residencyAddress = null;
			subOrdinateCentersPrimaryKeys = new Guid[0];
			subOrdinatePersonsPrimaryKeys = new Guid[0];
			www = null;
		}

		#region Properties

		/// <summary>
		/// ICO and DIC are each limited to 20 characters.
		/// </summary>
		public string ICO
		{
			get{return _ICO;}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 20,"ICO");
				_ICO = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string DIC
		{
			get{return _DIC;}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value, 20,"DIC");
				_DIC = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public INewAddress ResidencyAddress
		{
			get{return residencyAddress;}
			set
			{
				residencyAddress = (INewAddress)Address.Normalize(value);
			}
		}

		public INewAddress OfficeAddress
		{
			get{return officeAddress;}
			set
			{
				officeAddress = (INewAddress)Address.Normalize(value);
			}
		}

		/// <summary>
		/// The type names are fully qualified because, inside this class, Phone, Email and WWW
		/// refer to the properties themselves.
		/// </summary>
		public INewPhone Phone
		{
			get{return phone;}
			set
			{
				phone = (INewPhone)Ixleria.Torlafen.Contacts.PublicEntities.Phone.Normalize(value);
			}
		}

		/// <summary>
		/// Email.Normalize returns null for a null email or one whose address is null or
		/// whitespace, so such an email is stored as null.
		/// </summary>
		public INewEmail Email
		{
			get{return email;}
			set
			{
				email =	(INewEmail)Ixleria.Torlafen.Contacts.PublicEntities.Email.Normalize(value);
			}
		}

		public INewWWW WWW
		{
			get{return www;}
			set
			{
				www =	(INewWWW)Ixleria.Torlafen.Contacts.PublicEntities.WWW.Normalize(value);
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Name and BusinessName are each limited to 80 characters.
				StringLenVerifier.VerifyStringPropertyMaxLen(value,80,"Name");
				name = StringLenVerifier.EmptyStringToNull(value);
			}
		}

		public string BusinessName
		{
			get
			{
				return businessName;
			}
			set
			{
				StringLenVerifier.VerifyStringPropertyMaxLen(value,80,"BusinessName");
				businessName = StringLenVerifier.EmptyStringToNull(value);
			}
		}
		
		/// <summary>
		/// The setters store the given array as is, including null.
		/// </summary>
		public Guid[] SubOrdinateCentersPrimaryKeys
		{
			get{return subOrdinateCentersPrimaryKeys;}
			set{subOrdinateCentersPrimaryKeys = value;}
		}
		
		public Guid[] SubOrdinatePersonsPrimaryKeys
		{
			get{return subOrdinatePersonsPrimaryKeys;}
			set{subOrdinatePersonsPrimaryKeys = value;}
		}
        #endregion
	}
}
