/*
 * Splits a phone string on '-' into up to three trimmed parts and joins them back with " - "
 * between neighbouring parts that are both non-empty. The part setters ignore null, so
 * constructors that pass null keep the empty default.
 */
using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    ///     Umožňuje snadnější práci s jednotlivými částmi telefonního čísla
    /// </summary>
    public class PhoneNumber
    {
        private char Separator = '-';
        
        private string _NumberPart1 = string.Empty;
        public string NumberPart1
        {
            get
            {
              return this._NumberPart1;
            }
            set
            {
                // A null value is ignored and the part keeps its previous content; any other value
                // is trimmed.
                if (value != null)
                    this._NumberPart1 = value.Trim();
            }
        }

        private string _NumberPart2 = string.Empty;
        public string NumberPart2
        {
            get
            {
              return this._NumberPart2;
            }
            set
            {
                if (value != null)
                    this._NumberPart2 = value.Trim();
            }
        }

        private string _NumberPart3 = string.Empty;
        public string NumberPart3
        {
            get
            {
              return this._NumberPart3;
            }
            set
            {
                if (value != null)
                    this._NumberPart3 = value.Trim();
            }
        }

        public PhoneNumber(string numberPart1, string numberPart2)
        {
            this.NumberPart1 = numberPart1;
            this.NumberPart2 = numberPart2;
        }

        public PhoneNumber(string numberPart1, string numberPart2, string numberPart3)
        {
            this.NumberPart1 = numberPart1;
            this.NumberPart2 = numberPart2;
            this.NumberPart3 = numberPart3;
        }

        public PhoneNumber(string number)
        {
            // Null or empty input leaves all three parts empty.
            if (number == null || number.Length == 0)
                return;
            switch (number.Split(this.Separator).Length)
            {
                // With no separator, the whole text becomes the middle part, so "123456" prints as
                // "123456".
                case 1:
                    this.NumberPart2 = number;
                    break;
                // With one separator, "12-345" gives the parts "12" and "345" and prints as "12 -
                // 345".
                case 2:
                    this.NumberPart1 = number.Substring(0, number.IndexOf(Separator));
                    this.NumberPart2 = number.Substring(number.IndexOf(Separator) + 1);
                    break;
                // With two or more separators, the first and last ones split the text, so
                // "1-22-33-4" gives "1", "22-33" and "4", and the inner separator stays in the
                // middle part.
                default:
                    this.NumberPart1 = number.Substring(0, number.IndexOf(Separator));
                    this.NumberPart2 = number.Substring(number.IndexOf(Separator) + 1, number.LastIndexOf(Separator) - (number.IndexOf(Separator) + 1));
                    this.NumberPart3 = number.Substring(number.LastIndexOf(Separator) + 1);
                    break;
            }
        }

        public override string ToString()
        {
            // Placeholders 3 and 4 hold the separators; each becomes " - " only when both parts
            // around it are non-empty.
            string retVal = "{0}{3}{1}{4}{2}";

            retVal = string.Format(retVal,
                                    this.NumberPart1, 
                                    this.NumberPart2, 
                                    this.NumberPart3,
                                    (NumberPart1 != string.Empty && NumberPart1 != null && NumberPart2 != string.Empty && NumberPart2 != null ? " " + Separator.ToString() + " " : string.Empty),
                                    (NumberPart2 != string.Empty && NumberPart2 != null && NumberPart3 != string.Empty && NumberPart3 != null ? " " + Separator.ToString() + " " : string.Empty)                        
                                    );

            // Because parsing trims the parts, "1 - 2 - 3" parses back into the same three parts
            // that printed it.
            return retVal;
        }
    }
}
