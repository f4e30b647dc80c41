/*
 * Wraps one phone number string and defines the person phone slots and the number length limit.
 * Normalize and GetInstance both treat a null or whitespace-only number as no phone. Equals and
 * GetHashCode compare numbers while ignoring case under the current culture, so equal phones hash
 * alike.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for Phone.
    /// </summary>
    [Serializable]
    public class Phone : IPhone
    {
      /// <summary>
      /// Several names share each value, so Office, office and OfficePhone are all 1 and compare
      /// equal; the lower-case names let a case-sensitive Enum.Parse accept lower-case text.
      /// </summary>
      public enum PersonPhoneTypes
      {
          Unspecified = 0,
          Office,
          Mobile,
          Home,
          // spellings of the person pages
          None = Unspecified,
          Personal = Home,
          // spellings of the call-centre lead processing
          office = Office,
          mobile = Mobile,
          home = Home,
          // spellings of the person web service
          Unchanged = Unspecified,
          OfficePhone = Office,
          MobilePhone = Mobile,
          HomePhone = Home
      }
        
      public enum PhonePropertiesMaxLength
      {
          NumberLength = 50,
      }

      protected string number;

      /// <summary>
      /// Returns null for a null or whitespace-only number and this instance otherwise;
      /// GetBasicInstance gives the same result using a single condition.
      /// </summary>
      public object GetInstance()
      {
        if (this.Number == null)
          return null;
        else if (this.Number.Trim() == "")
          return null;
        else
          return this;
      }

      public object GetBasicInstance()
      {
        if (this.Number == null || this.Number.Trim() == "")
          return null;
        else
          return this;
      }

      protected internal static IPhone Normalize(IPhone normalizedPhone)
      {
          if (normalizedPhone == null)
              return null;
          else if (normalizedPhone.Number == null)
              return null;
          else if (normalizedPhone.Number.Trim() == "")
              return null;
          else
              return normalizedPhone;
      }

      public Phone()
      {
          // Starts as an empty string rather than null, which GetInstance still reports as no
          // phone.
          this.number = "";
      }
      
      public Phone(IPhone sourcePhone)
      {
          this.number = StringLenVerifier.EmptyStringToNull(sourcePhone.Number);
      }

      public Phone(string number)
      {
          this.number = StringLenVerifier.EmptyStringToNull(number);
      }

      #region IPhone Members

      public string Number
      {
          get
          {
              return this.number;
          }
          set
          {
              // Checked against NumberLength, which is 50, before the field changes.
              StringLenVerifier.VerifyStringPropertyMaxLen(value, (int) Phone.PhonePropertiesMaxLength.NumberLength, "Number");
              this.number = StringLenVerifier.EmptyStringToNull(value);
          }
      }

      #endregion
      #region Object overrides

      public override string ToString()
      {          
          // Concatenating with an empty string turns a null number into empty text.
          return "" + this.number;
      }

      public override bool Equals(object obj)
      {
          bool retVal = true;
          if (obj == null)
              return false;
          else if (obj is Phone)
          {
              // string.Compare with ignoreCase set to true also treats two null numbers as equal.
              retVal &= string.Compare(this.number, ((Phone) obj).number, true) == 0;
              return retVal;
          }
          else
              return false;
      }
  
      public override int GetHashCode()
      {
          if (this.number == null)
              return "".GetHashCode();
          else
              return StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.number);
      }
      #endregion
    }
}
