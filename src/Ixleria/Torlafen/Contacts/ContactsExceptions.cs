using System;

namespace Ixleria.Torlafen.Contacts
{
	/// <summary>
	/// The create procedure returned no id of the new contact.
	/// </summary>
	public class ContactNotCreatedException : System.ApplicationException
	{
		public ContactNotCreatedException() : base("The contact was not created.") { }
		public ContactNotCreatedException(string message) : base(message) { }
	}

	/// <summary>
	/// Raised when an empty phone is to become the primary one.
	/// </summary>
	public class UnableToSetEmptyPhoneAsPrimaryException : System.ApplicationException
	{
		public UnableToSetEmptyPhoneAsPrimaryException() : base("An empty phone cannot be primary.") { }
	}

	/// <summary>
	/// Raised when an empty e-mail is to become the primary one.
	/// </summary>
	public class UnableToSetEmptyEmailAsPrimaryException : System.ApplicationException
	{
		public UnableToSetEmptyEmailAsPrimaryException() : base("An empty e-mail cannot be primary.") { }
	}

	/// <summary>
	/// Raised when an empty web address is to become the primary one.
	/// </summary>
	public class UnableToSetEmptyWWWAsPrimaryException : System.ApplicationException
	{
		public UnableToSetEmptyWWWAsPrimaryException() : base("An empty web address cannot be primary.") { }
	}
}
