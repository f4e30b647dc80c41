/*
 * Wraps one web address string, defines the person web slots and the URL length limit, and decides
 * when a web address counts as absent. GetInstance and Normalize return null for a null or
 * whitespace URL, and equality compares URLs exactly, case included.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for WWW.
    /// </summary>
    /// 
    [Serializable]
    public class WWW : IWWW 
    {
        protected string url;
                
        #region Object overrides

        public object GetInstance()
        {
          if (this.Url == null)
            return null;
          else if (this.Url.Trim() == "")
            return null;
          else
            return this;
        }

        public object GetBasicInstance()
        {
          if (this.Url == null || this.Url.Trim() == "")
            return null;
          else
            return this;
        }

        /// <summary>
        /// Used by NewPerson's web setters: a null input, or one whose Url is null or blank, gives
        /// null; otherwise the same instance comes back unchanged.
        /// </summary>
        protected internal static IWWW Normalize(IWWW normalizedWWW)
        {
            if (normalizedWWW == null)
                return null;
            else if (normalizedWWW.Url == null)
                return null;
            else if (normalizedWWW.Url.Trim() == "")
                return null;
            else
                return normalizedWWW;
        }
        #endregion
        /// <summary>
        /// The alias names share values: Office and OfficeWWW are both 1, Personal and PersonalWWW
        /// are both 2, and None and Unchanged are both 0.
        /// </summary>
        public enum PersonWWWTypes
        {
            Unspecified = 0,
            Office,
            Personal,
            // spelling of the person pages
            None = Unspecified,
            // spellings of the person web service
            Unchanged = Unspecified,
            OfficeWWW = Office,
            PersonalWWW = Personal
        }
        
        public enum WWWPropertiesMaxLength
        {
            URLLength = 120,
        }
        
        public WWW()
        {
            // Starts as an empty string, while the other constructors may leave null; Normalize
            // treats both as no address.
            this.url = "";
        }

        protected internal WWW(IWWW sourceWWW)
        {
            // A null source gives a null URL instead of throwing.
            if (sourceWWW != null)
                url = StringLenVerifier.EmptyStringToNull(sourceWWW.Url);
            else
                url = null;
        }
        
        protected internal WWW(string url)
        {
            this.url = StringLenVerifier.EmptyStringToNull(url);
        }
    
        #region IWWW Members

        public string Url
        {
            get
            {
                return this.url;
            }
            
            set
            {
                // Checked against URLLength, which is 120, before the field changes.
                StringLenVerifier.VerifyStringPropertyMaxLen(value, (int)WWW.WWWPropertiesMaxLength.URLLength, "Url");
                this.url = StringLenVerifier.EmptyStringToNull(value);
            }
        }

        #endregion
        #region Object overrides

        public override string ToString()
        {
            return this.url;
        }

        public override bool Equals(object obj)
        {
            bool retVal = true;
            if (obj == null)
                return false;
            else if (obj is WWW)
            {
                // string.Equals is ordinal and case-sensitive, unlike the comparison in Phone, so
                // "A.com" and "a.com" differ, while two null URLs are equal.
                retVal &= string.Equals(url, ((WWW) obj).url);
                return retVal;
            }else
                return false;
        }
        public override int GetHashCode()
        {
            // A null URL hashes like an empty string, and the hash is case-sensitive to match
            // Equals.
            if (this.url == null)
                return "".GetHashCode();
            else
                return this.url.GetHashCode();
        }
        #endregion
    }
}
