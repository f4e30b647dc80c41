/*
 * Boxes a 16-bit signed integer in a class so that null can mark a missing number, while implicit
 * conversions still let the wrapper stand in for a short. Comparison with a raw short goes through
 * == and !=, and equality between wrappers through Equals and GetHashCode. Numeric conversion goes
 * through the explicit IConvertible members, each of which hands the wrapped short to the matching
 * Convert method.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    /// <summary>
    /// Serializable lets a formatter persist the single private field, which is the whole state.
    /// </summary>
    [Serializable]
    public class NullableInt16 : System.IConvertible
    {
        private Int16 _value;

        public NullableInt16(Int16 value)
        {
            _value = value;
        }

        System.TypeCode System.IConvertible.GetTypeCode()
        {
            return Value.GetTypeCode();
        }

        /// <summary>
        /// Convert.ToBoolean yields true for any nonzero value, so -3 gives true and 0 gives false.
        /// </summary>
        bool System.IConvertible.ToBoolean(System.IFormatProvider provider)
        {
            return Convert.ToBoolean(Value);
        }

        /// <summary>
        /// Narrowing conversions throw OverflowException when the value does not fit; -1 and 300
        /// both fail here.
        /// </summary>
        byte System.IConvertible.ToByte(System.IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        /// <summary>
        /// Convert.ToDateTime has no numeric path and throws InvalidCastException for a short.
        /// </summary>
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

        /// <summary>
        /// Negative values such as -1 throw OverflowException, while 65 gives 'A'.
        /// </summary>
        char System.IConvertible.ToChar(System.IFormatProvider provider)
        {
            return Convert.ToChar(Value);
        }

        short System.IConvertible.ToInt16(System.IFormatProvider provider)
        {
            return Value;
        }

        int System.IConvertible.ToInt32(System.IFormatProvider provider)
        {
            return Convert.ToInt32(Value);
        }

        long System.IConvertible.ToInt64(System.IFormatProvider provider)
        {
            return Convert.ToInt64(Value);
        }

        sbyte System.IConvertible.ToSByte(System.IFormatProvider provider)
        {
            return Convert.ToSByte(Value);
        }

        float System.IConvertible.ToSingle(System.IFormatProvider provider)
        {
            return Convert.ToSingle(Value);
        }

        /// <summary>
        /// The provider shapes the text, such as which negative sign a culture uses; ToString()
        /// below uses the current culture.
        /// </summary>
        string System.IConvertible.ToString(System.IFormatProvider provider)
        {
            return Value.ToString(provider);
        }

        object System.IConvertible.ToType(System.Type conversionType, System.IFormatProvider provider)
        {
            return Convert.ChangeType(Value, conversionType, provider);
        }

        /// <summary>
        /// Negative values such as -5 throw OverflowException.
        /// </summary>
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
        /// Only another NullableInt16 of the exact same type can be equal; a boxed short holding
        /// the same number is not.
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

            NullableInt16 cmpObj = obj as NullableInt16;

            return _value.Equals(cmpObj._value);
        }

        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// Returns false for a null wrapper whatever y is; otherwise compares the numbers.
        /// </summary>
        public static bool operator ==(NullableInt16 x, Int16 y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Throws NullReferenceException when given null, since Value is read on the reference.
        /// </summary>
        public static implicit operator Int16(NullableInt16 nullableInt16)
        {
            return nullableInt16.Value;
        }

        /// <summary>
        /// Every conversion yields a fresh object, so reference comparisons between converted
        /// values are false.
        /// </summary>
        public static implicit operator NullableInt16(Int16 int16)
        {
            return new NullableInt16(int16);
        }

        public static bool operator !=(NullableInt16 x, Int16 y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public Int16 Value
        {
            get
            {
                return _value;
            }
        }
    }
}
