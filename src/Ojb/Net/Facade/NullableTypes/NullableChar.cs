/*
 * Wraps a char in a reference type so a variable can be null when no character is present, yet
 * still convert to and from char implicitly. The == and != operators compare against a plain char
 * and count a null wrapper as unequal. The explicitly implemented IConvertible members let Convert
 * and ChangeType treat a boxed wrapper as the char it holds.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableChar : System.IConvertible
    {
        /// <summary>
        /// Written only by the constructor; every other member reads it directly or through Value.
        /// </summary>
        private char _value;

        public NullableChar(char value)
        {
            _value = value;
        }

        /// <summary>
        /// Reporting TypeCode.Char makes Convert route a boxed wrapper through its char
        /// conversions.
        /// </summary>
        System.TypeCode System.IConvertible.GetTypeCode()
        {
            return Value.GetTypeCode();
        }

        /// <summary>
        /// As with char's own IConvertible, Convert.ToBoolean throws InvalidCastException for a
        /// char, and so do the DateTime, decimal, double and float members below.
        /// </summary>
        bool System.IConvertible.ToBoolean(System.IFormatProvider provider)
        {
            return Convert.ToBoolean(Value);
        }

        byte System.IConvertible.ToByte(System.IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        DateTime System.IConvertible.ToDateTime(System.IFormatProvider provider)
        {
            return Convert.ToDateTime(Value);
        }

        decimal System.IConvertible.ToDecimal(System.IFormatProvider provider)
        {
            return Convert.ToDecimal(Value);
        }

        double System.IConvertible.ToDouble(System.IFormatProvider provider)
        {
            return Convert.ToDouble(Value);
        }

        char System.IConvertible.ToChar(System.IFormatProvider provider)
        {
            return Value;
        }

        short System.IConvertible.ToInt16(System.IFormatProvider provider)
        {
            return Convert.ToInt16(Value);
        }

        int System.IConvertible.ToInt32(System.IFormatProvider provider)
        {
            return Convert.ToInt32(Value);
        }

        long System.IConvertible.ToInt64(System.IFormatProvider provider)
        {
            return Convert.ToInt64(Value);
        }

        /// <summary>
        /// Convert.ToSByte throws OverflowException for code points above 127, e.g. 'é' (233).
        /// </summary>
        sbyte System.IConvertible.ToSByte(System.IFormatProvider provider)
        {
            return Convert.ToSByte(Value);
        }

        float System.IConvertible.ToSingle(System.IFormatProvider provider)
        {
            return Convert.ToSingle(Value);
        }

        /// <summary>
        /// char.ToString ignores the provider, so this gives the same one-character string as
        /// ToString().
        /// </summary>
        string System.IConvertible.ToString(System.IFormatProvider provider)
        {
            return Value.ToString(provider);
        }

        object System.IConvertible.ToType(System.Type conversionType, System.IFormatProvider provider)
        {
            return Convert.ChangeType(Value, conversionType, provider);
        }

        ushort System.IConvertible.ToUInt16(System.IFormatProvider provider)
        {
            return Convert.ToUInt16(Value);
        }

        uint System.IConvertible.ToUInt32(System.IFormatProvider provider)
        {
            return Convert.ToUInt32(Value);
        }

        ulong System.IConvertible.ToUInt64(System.IFormatProvider provider)
        {
            return Convert.ToUInt64(Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Requires the exact same runtime type, so new NullableChar('a').Equals('a') is false
        /// because the boxed char is a different type; use operator == to compare with a raw char.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if ((obj == null) ||
               this.GetType() != obj.GetType())
            {
                return false;
            }

            NullableChar cmpObj = obj as NullableChar;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// Mixing in the type's hash keeps this in step with Equals, which also demands the same
        /// runtime type; two wrappers of 'a' hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper equals no char, not even '\0'.
        /// </summary>
        public static bool operator == (NullableChar x, char y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Reading Value on a null reference throws NullReferenceException, so unwrapping a null
        /// wrapper fails rather than yielding a default char.
        /// </summary>
        public static implicit operator char(NullableChar nullableChar)
        {
            return nullableChar.Value;
        }

        /// <summary>
        /// Builds a new instance per conversion, so two conversions of 'a' are Equals but not the
        /// same reference.
        /// </summary>
        public static implicit operator NullableChar(char charValue)
        {
            return new NullableChar(charValue);
        }

        /// <summary>
        /// Always the exact negation of operator ==, so it returns true for a null wrapper.
        /// </summary>
        public static bool operator !=(NullableChar x, char y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public char Value
        {
            get
            {
                return _value;
            }
        }
    }
}
