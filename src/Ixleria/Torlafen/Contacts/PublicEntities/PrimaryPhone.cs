/*
 * Adds an IsPrimary flag to Phone; outside code reads it, and SetIsPrimary changes it within the
 * assembly or from subclasses.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for PrimaryPhone.
    /// </summary>
    public class PrimaryPhone : Phone, IPrimaryPhone
    {
        protected bool isPrimary;

        protected internal PrimaryPhone()
        {
            this.isPrimary = false;
        }

        public PrimaryPhone(IPrimaryPhone sourcePhone)
            : base(sourcePhone)
        {
            this.isPrimary = sourcePhone.IsPrimary;
        }

        /// <summary>
        /// The number goes through the Phone constructor, and the flag is stored as given.
        /// </summary>
        public PrimaryPhone(string number, bool isPrimary)
            : base(number)
        {
            this.isPrimary = isPrimary;
        }

        #region IPrimaryPhone Members

        public bool IsPrimary
        {
            get
            {
                return this.isPrimary;
            }
        }

        protected internal void SetIsPrimary(bool newIsPrimary)
        {
          this.isPrimary = newIsPrimary;
        }

        #endregion

        #region Object overrides
        /// <summary>
        /// Requires Phone equality, which ignores case on the number, plus an equal IsPrimary; null
        /// or any object that is not a PrimaryPhone gives false.
        /// </summary>
        public override bool Equals(object obj)

        {
            bool retVal = base.Equals(obj);
            if (obj is PrimaryPhone)
            {
                retVal &= ((IPrimaryPhone)obj).IsPrimary == this.isPrimary;
                return retVal;
            }
            else
                return false;
        }
        /// <summary>
        /// The flag is left out of the hash, so equal objects still share the hash of their number.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        #endregion
    }
}
