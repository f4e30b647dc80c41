/*
 * Wraps a ulong in a class so null can represent an absent value, converting implicitly to and
 * from ulong. Comparison with a raw ulong goes through == and !=, which treat a null wrapper as
 * unequal. Equals and GetHashCode require the same runtime type and value. Each explicit
 * IConvertible member hands the ulong to Convert, so every narrower target can throw
 * OverflowException and float and double can round large values.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableUInt64 : System.IConvertible
    {
        /// <summary>
        /// Only the constructor writes this field.
        /// </summary>
        private
            UInt64 _value;

        public NullableUInt64(UInt64 value)
        {
            _value = value;
        }

        System.TypeCode System.IConvertible.GetTypeCode()
        {
            return Value.GetTypeCode();
        }

        bool System.IConvertible.ToBoolean(System.IFormatProvider provider)
        {
            return Convert.ToBoolean(Value);
        }

        /// <summary>
        /// Values above 255 throw OverflowException.
        /// </summary>
        byte System.IConvertible.ToByte(System.IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        /// <summary>
        /// Convert.ToDateTime throws InvalidCastException for a ulong.
        /// </summary>
        DateTime System.IConvertible.ToDateTime(System.IFormatProvider provider)
        {
            return Convert.ToDateTime(Value);
        }

        decimal System.IConvertible.ToDecimal(System.IFormatProvider provider)
        {
            return Convert.ToDecimal(Value);
        }

        /// <summary>
        /// Rounding can occur above 2^53, so 9007199254740993 becomes 9007199254740992.
        /// </summary>
        double System.IConvertible.ToDouble(System.IFormatProvider provider)
        {
            return Convert.ToDouble(Value);
        }

        char System.IConvertible.ToChar(System.IFormatProvider provider)
        {
            return Convert.ToChar(Value);
        }

        short System.IConvertible.ToInt16(System.IFormatProvider provider)
        {
            return Convert.ToInt16(Value);
        }

        int System.IConvertible.ToInt32(System.IFormatProvider provider)
        {
            return Convert.ToInt32(Value);
        }

        /// <summary>
        /// Values above long.MaxValue (9223372036854775807) throw OverflowException.
        /// </summary>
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

        /// <summary>
        /// 4294967296 is one past uint.MaxValue and throws OverflowException.
        /// </summary>
        uint System.IConvertible.ToUInt32(System.IFormatProvider provider)
        {
            return Convert.ToUInt32(Value);
        }

        ulong System.IConvertible.ToUInt64(System.IFormatProvider provider)
        {
            return Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// The exact runtime type is required, so a boxed ulong or another wrapper class never
        /// counts as equal.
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

            NullableUInt64 cmpObj = obj as NullableUInt64;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// Uses the same inputs as Equals, so equal wrappers share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper never equals any ulong here.
        /// </summary>
        public static bool operator ==(NullableUInt64 x, UInt64 y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// A null argument throws NullReferenceException on unwrap.
        /// </summary>
        public static implicit operator UInt64(NullableUInt64 nullableInteger)
        {
            return nullableInteger.Value;
        }

        /// <summary>
        /// Allocates a fresh wrapper each time.
        /// </summary>
        public static implicit operator NullableUInt64(UInt64 int64)
        {
            return new NullableUInt64(int64);
        }

        public static bool operator !=(NullableUInt64 x, UInt64 y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public UInt64 Value
        {
            get
            {
                return _value;
            }
        }
    }
}
