/*
 * Keeps a uint in a class so that null can stand for a missing value, with implicit conversions in
 * both directions. The == and != operators check against a raw uint and count null as unequal, and
 * Equals and GetHashCode use runtime type plus value. The explicit IConvertible members give the
 * uint to the matching Convert overload, so narrowing targets throw OverflowException and float
 * drops low bits on large values.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableUInt32 : System.IConvertible
    {
        /// <summary>
        /// The sole state, from 0 to 4294967295, set once by the constructor.
        /// </summary>
        private
            UInt32 _value;

        public NullableUInt32(UInt32 value)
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

        byte System.IConvertible.ToByte(System.IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        /// <summary>
        /// Convert.ToDateTime throws InvalidCastException for a uint.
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
        /// Values above 65535, e.g. 70000, throw OverflowException.
        /// </summary>
        char System.IConvertible.ToChar(System.IFormatProvider provider)
        {
            return Convert.ToChar(Value);
        }

        short System.IConvertible.ToInt16(System.IFormatProvider provider)
        {
            return Convert.ToInt16(Value);
        }

        /// <summary>
        /// 3000000000 is above int.MaxValue and throws OverflowException.
        /// </summary>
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

        /// <summary>
        /// 16777217 comes back as 16777216f, since a float holds 24 significant bits.
        /// </summary>
        float System.IConvertible.ToSingle(System.IFormatProvider provider)
        {
            return Convert.ToSingle(Value);
        }

        /// <summary>
        /// Formats with the given provider, while ToString() below uses the current culture.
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
            return Value;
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
        /// Requires the identical runtime type, so a NullableUInt32 never equals a boxed uint or a
        /// NullableInt32 holding the same number.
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

            NullableUInt32 cmpObj = obj as NullableUInt32;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// Built from the same inputs as Equals, so equal wrappers hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper is never equal, whatever y holds.
        /// </summary>
        public static bool operator == (NullableUInt32 x, UInt32 y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Throws NullReferenceException on a null wrapper.
        /// </summary>
        public static implicit operator UInt32(NullableUInt32 nullableInteger)
        {
            return nullableInteger.Value;
        }

        public static implicit operator NullableUInt32(UInt32 uint32)
        {
            return new NullableUInt32(uint32);
        }

        /// <summary>
        /// Returns true for null, the exact opposite of ==.
        /// </summary>
        public static bool operator !=(NullableUInt32 x, UInt32 y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public UInt32 Value
        {
            get
            {
                return _value;
            }
        }
    }
}
