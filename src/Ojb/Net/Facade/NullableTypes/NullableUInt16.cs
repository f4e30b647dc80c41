/*
 * Wraps an unsigned 16-bit integer in a class so null can flag a missing value, with implicit
 * conversions to and from ushort. The == and != operators test against a raw ushort and treat a
 * null wrapper as unequal. Equals and GetHashCode depend on the exact runtime type and the value.
 * The explicit IConvertible members hand the ushort to Convert, which throws OverflowException for
 * targets too small to hold it.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableUInt16 : System.IConvertible
    {
        /// <summary>
        /// Ranges from 0 to 65535 and is written only by the constructor.
        /// </summary>
        private UInt16 _value;

        public NullableUInt16(UInt16 value)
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
        /// Values above 255, e.g. 256, throw OverflowException.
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

        /// <summary>
        /// Every ushort maps to the char with the same code, e.g. 65 to 'A'.
        /// </summary>
        char System.IConvertible.ToChar(System.IFormatProvider provider)
        {
            return Convert.ToChar(Value);
        }

        /// <summary>
        /// Values above 32767, e.g. 40000, throw OverflowException.
        /// </summary>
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
        /// Values above 127 throw OverflowException.
        /// </summary>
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

        /// <summary>
        /// Converts the unwrapped ushort, not the wrapper itself.
        /// </summary>
        object System.IConvertible.ToType(System.Type conversionType, System.IFormatProvider provider)
        {
            return Convert.ChangeType(Value, conversionType, provider);
        }

        ushort System.IConvertible.ToUInt16(System.IFormatProvider provider)
        {
            return Value;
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
        /// The runtime type must match exactly, so a boxed ushort is never equal.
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

            NullableUInt16 cmpObj = obj as NullableUInt16;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// Uses the same inputs as Equals, keeping hashes in step with equality.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper compares unequal to every value, 0 included.
        /// </summary>
        public static bool operator ==(NullableUInt16 x, UInt16 y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Unwrapping null throws NullReferenceException.
        /// </summary>
        public static implicit operator UInt16(NullableUInt16 nullableUInt16)
        {
            return nullableUInt16.Value;
        }

        /// <summary>
        /// Each conversion constructs a new wrapper.
        /// </summary>
        public static implicit operator NullableUInt16(UInt16 int16)
        {
            return new NullableUInt16(int16);
        }

        public static bool operator !=(NullableUInt16 x, UInt16 y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public UInt16 Value
        {
            get
            {
                return _value;
            }
        }
    }
}
