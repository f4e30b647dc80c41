/*
 * Adds an IsPrimary flag to Email; outside code can only read the flag, and SetIsPrimary changes
 * it from the same assembly or from subclasses.
 */
using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for PrimaryEmail.
    /// </summary>
    public class PrimaryEmail : Email, IPrimaryEmail
    {        
        protected bool isPrimary;
        
        protected internal PrimaryEmail()
        {
            this.isPrimary = false;
        }

        /// <summary>
        /// Copies the flag from the source, while the base constructor handles the address.
        /// </summary>
        public PrimaryEmail(IPrimaryEmail sourceEmail)
            :base(sourceEmail)
        {
            this.isPrimary = sourceEmail.IsPrimary;
        }
            
        public PrimaryEmail(string address, bool isPrimary)
            :base(address)
        {
            this.isPrimary = isPrimary;
        }

        #region IPrimaryEmail Members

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
        /// Needs both the Email comparison and a matching IsPrimary; an object that is not a
        /// PrimaryEmail is never equal, even when its address matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool retVal = base.Equals(obj);
            if (obj == null)
                return false;
            else if (obj is PrimaryEmail)
            {
                retVal &= ((IPrimaryEmail)obj).IsPrimary == this.isPrimary;
                return retVal;
            }
            else
                return false;
        }
        /// <summary>
        /// Uses only the base hash, which stays consistent because PrimaryEmails that are equal are
        /// also equal under Email.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
