/*
 * Supplies the process-wide duplicity checker and a name-based implementation of it. Instance
 * loads the checker class named in the DuplicityChecker app setting, caches it, and falls back to
 * a nested checker that finds nothing when the setting is absent or empty. The name-based checker
 * reduces each kind of contact to a search string and hands it to DoCheck, which asks the contact
 * services for headquarters matching that name.
 */
using System;
using System.Configuration;
using Ixleria.Torlafen.Contacts.Services;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Summary description for DefaultDuplicityChecker.
	/// </summary>
	public class DefaultDuplicityChecker :IDuplicityChecker
	{
		private static IDuplicityChecker dummy = new DummyDuplicityChecker();

		private static IDuplicityChecker _instance = null;

		/// <summary>
		/// The lock guards only the creation step. With no setting, _instance stays null, so every
		/// call rereads the setting and returns the shared dummy. Type.GetType with throwOnError
		/// true throws if the named type cannot be loaded, and the cast throws if that type does
		/// not implement IDuplicityChecker.
		/// </summary>
		public static IDuplicityChecker Instance
		{
			get{
				lock(typeof(DefaultDuplicityChecker))
				{
					if (_instance ==null)
						{
							string _instanceClassName = ConfigurationSettings.AppSettings["DuplicityChecker"];

							if (_instanceClassName!=null && _instanceClassName.Length>0)
							{
								Type newDuplicityCheckerClass = System.Type.GetType(_instanceClassName,true);
 
								_instance = (IDuplicityChecker)Activator.CreateInstance(newDuplicityCheckerClass);
 							}
 
						}
				}

				if (_instance == null) return dummy;
				return _instance;
			}
		}

        #region Centralized Check method
        /// <summary>
        /// Builds a BasicHQSearchExample holding only the name and runs an Or search over
        /// headquarters with it.
        /// </summary>
        private IBasicContact[] DoCheck(string name, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
        {
            BasicHQSearchExample hqExample = new BasicHQSearchExample();
            hqExample.Name = name;

            return Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample(hqExample, Search.Type.Or, null, null);
        }
        #endregion

        #region IDuplicityChecker Members

        /// <summary>
        /// A contact that is both a headquarters and a person ends up with the hash-code string,
        /// because the person test runs last. Any other contact leaves the name null.
        /// </summary>
        public IBasicContact[] Check(IContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
        {
            string name=null;

            if (newContact is INewHeadQuarters)
                name = ((INewHeadQuarters)newContact).Name;

            if (newContact is INewPerson)
                name = newContact.GetHashCode().ToString();

            return DoCheck(name, officeAddress, secondAddress, primaryAddressType);
        }

        public IBasicContact[] Check(INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
        {
            string name=null;

            if (newContact is INewHeadQuarters)
                name = ((INewHeadQuarters)newContact).Name;

            if (newContact is INewPerson)
                name = newContact.GetHashCode().ToString();

            return DoCheck(name, officeAddress, secondAddress, primaryAddressType);
        }

        /// <summary>
        /// A named contact that is a person passes its hash-code string, any other named contact
        /// passes its Name, and a contact without a name passes null.
        /// </summary>
        public IBasicContact[] Check(IBasicContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
        {
            string name = null;
            if (newContact is IBasicContactWithName)
                if (newContact is IBasicPerson)
                    name = newContact.GetHashCode().ToString();
                else
                    name = ((IBasicContactWithName)newContact).Name;

            return DoCheck(name, officeAddress, secondAddress, primaryAddressType);
        }
        #endregion

        /// <summary>
        /// Returns null from all three Check overloads, so callers get null rather than an empty
        /// array of candidates.
        /// </summary>
        public class DummyDuplicityChecker :IDuplicityChecker
        {
            #region IDuplicityChecker Members

            public IBasicContact[] Check(IContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
            {
                return null;
            }
            IBasicContact[] IDuplicityChecker.Check(INewContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
            {
                return null;
            }
            IBasicContact[] IDuplicityChecker.Check(IBasicContact newContact, IAddress officeAddress, IAddress secondAddress, Address.Type primaryAddressType)
            {
                return null;
            }
            #endregion
        }
    }
}
