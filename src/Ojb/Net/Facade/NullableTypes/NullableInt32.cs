/*
 * Holds an int inside a class so callers can use null for "no value" and still assign, compare and
 * convert as with an int. Implicit operators wrap and unwrap, and == and != test against a raw int
 * with null always unequal. Equals and GetHashCode both key on exact type plus value. The explicit
 * IConvertible members forward the int to Convert, so overflow and cast failures come from those
 * library calls.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableInt32 : System.IConvertible
    {
        private int
            _value;

        public NullableInt32(int value)
        {
            _value = value;
        }

        /// <summary>
        /// Returning TypeCode.Int32 lets Convert treat the boxed wrapper like an int.
        /// </summary>
        System.TypeCode System.IConvertible.GetTypeCode()
        {
            return Value.GetTypeCode();
        }

        /// <summary>
        /// Nonzero maps to true and zero to false.
        /// </summary>
        bool System.IConvertible.ToBoolean(System.IFormatProvider provider)
        {
            return Convert.ToBoolean(Value);
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException outside 0 to 255, e.g. for 256.
        /// </summary>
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
            return Convert.ToChar(Value);
        }

        /// <summary>
        /// 40000 exceeds short.MaxValue (32767) and throws OverflowException.
        /// </summary>
        short System.IConvertible.ToInt16(System.IFormatProvider provider)
        {
            return Convert.ToInt16(Value);
        }

        int System.IConvertible.ToInt32(System.IFormatProvider provider)
        {
            return Value;
        }

        long System.IConvertible.ToInt64(System.IFormatProvider provider)
        {
            return Convert.ToInt64(Value);
        }

        sbyte System.IConvertible.ToSByte(System.IFormatProvider provider)
        {
            return Convert.ToSByte(Value);
        }

        /// <summary>
        /// Large values lose precision: 16777217 becomes 16777216f, since a float keeps 24
        /// significant bits.
        /// </summary>
        float System.IConvertible.ToSingle(System.IFormatProvider provider)
        {
            return Convert.ToSingle(Value);
        }

        string System.IConvertible.ToString(System.IFormatProvider provider)
        {
            return Value.ToString(provider);
        }

        /// <summary>
        /// ChangeType runs on the unwrapped int, so the target type and provider follow int's own
        /// conversion rules.
        /// </summary>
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
        /// Checks identity first, then exact runtime type, then the numbers.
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

            NullableInt32 cmpObj = obj as NullableInt32;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// Hashing type and value together agrees with Equals, so equal wrappers always share a
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper never matches, so comparing null with 0 through this operator is false.
        /// </summary>
        public static bool operator == (NullableInt32 x, int y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Unwrapping null throws NullReferenceException.
        /// </summary>
        public static implicit operator int(NullableInt32 nullableInteger)
        {
            return nullableInteger.Value;
        }

        public static implicit operator NullableInt32(int int32)
        {
            return new NullableInt32(int32);
        }

        /// <summary>
        /// Mirrors ==, so exactly one of the two operators is true for any pair.
        /// </summary>
        public static bool operator !=(NullableInt32 x, int y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public int Value
        {
            get
            {
                return _value;
            }
        }
    }
}
