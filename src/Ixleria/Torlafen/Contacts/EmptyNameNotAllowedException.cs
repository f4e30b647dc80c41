using System;

namespace Ixleria.Torlafen.Contacts
{
	/// <summary>
	/// The name of the contact is empty. Thrown by ContactsDB, tested by the invoicing services;
	/// in this namespace because both see it.
	/// </summary>
	public class EmptyNameNotAllowedException : System.ApplicationException
	{
		public EmptyNameNotAllowedException() : base("An empty name is not allowed.") { }
	}
}
