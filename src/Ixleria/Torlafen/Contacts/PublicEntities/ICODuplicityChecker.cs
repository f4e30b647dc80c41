/*
 * Finds possible duplicates of a headquarters by its ICO. Each Check overload copies the ICO into
 * a BasicHQSearchExample and runs an Or search over headquarters through the contact services.
 */
using Ixleria.Torlafen.Contacts.Services;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Summary description for ICODuplicityChecker.
	/// </summary>
	public class ICODuplicityChecker : IDuplicityChecker
	{
		protected string ICO;
		
		#region IDuplicityChecker Members

		public ICODuplicityChecker()
		{}

		/// <summary>
		/// The contact must be an IBasicHeadQuarters or the cast throws InvalidCastException. A
		/// null contact throws NullReferenceException when its ICO is read. The addresses are not
		/// consulted.
		/// </summary>
		public IBasicContact[] Check(IContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
		{
			BasicHQSearchExample bhQSearchExample = new BasicHQSearchExample();
			bhQSearchExample.ICO = ((IBasicHeadQuarters)newContact).ICO;

			return Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(bhQSearchExample,Search.Type.Or, null, null);
			
		}

		/// <summary>
		/// The other two overloads are explicit interface members, reachable only through an
		/// IDuplicityChecker reference, and they search the same way.
		/// </summary>
		IBasicContact[] IDuplicityChecker.Check(INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
		{
			BasicHQSearchExample bhQSearchExample = new BasicHQSearchExample();
			bhQSearchExample.ICO = ((IBasicHeadQuarters)newContact).ICO;

			return Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(bhQSearchExample,Search.Type.Or, null, null);
		}

		IBasicContact[] IDuplicityChecker.Check(IBasicContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
		{
			BasicHQSearchExample bhQSearchExample = new BasicHQSearchExample();
			bhQSearchExample.ICO = ((IBasicHeadQuarters)newContact).ICO;

			return Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(bhQSearchExample,Search.Type.Or, null, null);
		}

		#endregion
	}
}
