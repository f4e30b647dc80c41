/*
 * Adds an IsPrimary flag to WWW; it is read-only from outside and set through SetIsPrimary within
 * the assembly or from subclasses.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for PrimaryWWW.
    /// </summary>
    public class PrimaryWWW : WWW, IPrimaryWWW
    {
        protected bool isPrimary;
        
        protected internal PrimaryWWW()
        {
            this.isPrimary = false;
        }

        /// <summary>
        /// A null source is accepted: the WWW constructor then leaves Url null, and the flag
        /// becomes false.
        /// </summary>
        public PrimaryWWW(IPrimaryWWW sourceWWW)
            :base(sourceWWW)
        {
            if (sourceWWW != null)
                this.isPrimary = sourceWWW.IsPrimary;
            else
                this.isPrimary = false;
        }
        
        public PrimaryWWW(string url, bool isPrimary)
            :base(url)
        {
            this.isPrimary = isPrimary;
        }

        #region IPrimaryWWW Members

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

        public override bool Equals(object obj)
        {
            bool retVal = base.Equals(obj);
            if (obj == null)
                return false;
            else if (obj is PrimaryWWW){
                retVal &= ((IPrimaryWWW) obj).IsPrimary == this.isPrimary;
                return retVal;
            }else
                return false;
        }

        /// <summary>
        /// Uses only the base hash; equal objects have equal URLs and therefore equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
