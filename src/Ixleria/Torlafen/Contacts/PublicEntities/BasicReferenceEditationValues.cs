/*
 * Holds the name, phone, e-mail, note and primary flag of a reference as plain settable properties
 * behind IBasicReferenceEditationValues, with no checks on length or content.
 */
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	public class BasicReferenceEditationValues : IBasicReferenceEditationValues
	{
		private string _Name;
		private string _Phone;
		private string _EMail;
		private string _Note;
		private bool _IsPrimary;
	

		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}

		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				this._Phone = value;
			}
		}

		public string EMail 
		{
			get
			{
				return this._EMail;
			}
			set
			{
				this._EMail = value;
			}
		}

		public string Note
		{
			get
			{
				return this._Note;
			}
			set
			{
				this._Note = value;
			}
		}

		public bool IsPrimary
		{
			get
			{
				return this._IsPrimary;
			}
			set
			{
				this._IsPrimary = value;
			}
		}
		

		/// <summary>
		/// Leaves every string null and IsPrimary false until the properties are set.
		/// </summary>
		public BasicReferenceEditationValues()
		{
			
		}

		/// <summary>
		/// Writes the fields directly, so the values are stored exactly as passed, null included.
		/// </summary>
		public BasicReferenceEditationValues(string referenceName, string referencePhone, string referenceEmail, string referenceNote, bool isPrimary)
		{
			_Name = referenceName;
			_Phone = referencePhone;
			_EMail = referenceEmail;
			_Note = referenceNote;
			_IsPrimary = isPrimary;
		}
	}
}
