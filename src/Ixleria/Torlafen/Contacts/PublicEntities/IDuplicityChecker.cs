using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for checking contacts for similarities
	/// </summary>
	#endregion
	public interface IDuplicityChecker
	{
		#region docs
		/// <summary>
		/// Checks the specified contact for similarities with some contacts in system
		/// </summary>
		/// <param name="newContact">New contact</param>
		/// <param name="officeAddress">Office address</param>
		/// <param name="secondAddress">Second address</param>
		/// <param name="primaryAddressType">Primary address</param>
		/// <returns>Array of basic entities</returns>
		#endregion
		IBasicContact[] Check(IContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType);

		#region docs
		/// <summary>
		/// Checks the specified new contact for similarities with some contacts in system
		/// </summary>
		/// <param name="newContact">New contact</param>
		/// <param name="officeAddress">Office address</param>
		/// <param name="secondAddress">Second address</param>
		/// <param name="primaryAddressType">Primary address</param>
		/// <returns>Array of basic entities</returns>
		#endregion
		IBasicContact[] Check(INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType);

		#region docs
		/// <summary>
		/// Checks the specified basic contact for similarities with some contacts in system
		/// </summary>
		/// <param name="newContact">New basic contact</param>
		/// <param name="officeAddress">Office address</param>
		/// <param name="secondAddress">Second address</param>
		/// <param name="primaryAddressType">Primary address</param>
		/// <returns>Array of basic entities</returns>
		#endregion
		IBasicContact[] Check(IBasicContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType);
	}
}
