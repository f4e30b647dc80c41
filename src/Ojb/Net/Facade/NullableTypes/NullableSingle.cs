/*
 * Wraps a float in a class so null can mean no value, while implicit conversions let it be used
 * where a float is expected. Comparison with a raw float uses == and !=, which follow float's own
 * == rules, whereas Equals between wrappers uses float.Equals. The explicit IConvertible members
 * pass the float to Convert, which rounds on the way to integer types and throws when the result
 * does not fit.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableSingle : System.IConvertible
    {
        private float
            _value;

        public NullableSingle(float value)
        {
            _value = value;
        }

        /// <summary>
        /// Reporting TypeCode.Single makes Convert handle the boxed wrapper like a float.
        /// </summary>
        System.TypeCode System.IConvertible.GetTypeCode()
        {
            return Value.GetTypeCode();
        }

        bool System.IConvertible.ToBoolean(System.IFormatProvider provider)
        {
            return Convert.ToBoolean(Value);
        }

        /// <summary>
        /// The value is rounded first, so 255.6f becomes 256 and throws OverflowException.
        /// </summary>
        byte System.IConvertible.ToByte(System.IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        DateTime System.IConvertible.ToDateTime(System.IFormatProvider provider)
        {
            return Convert.ToDateTime(Value);
        }

        /// <summary>
        /// NaN, the infinities and values beyond decimal's range throw OverflowException.
        /// </summary>
        decimal System.IConvertible.ToDecimal(System.IFormatProvider provider)
        {
            return Convert.ToDecimal(Value);
        }

        /// <summary>
        /// Widening exposes the binary value, so 0.1f becomes about 0.100000001490116.
        /// </summary>
        double System.IConvertible.ToDouble(System.IFormatProvider provider)
        {
            return Convert.ToDouble(Value);
        }

        /// <summary>
        /// Convert.ToChar throws InvalidCastException for any float.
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
        /// Rounds to nearest with ties to even, so 2.5f gives 2 and 3.5f gives 4; out-of-range
        /// values throw OverflowException.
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

        float System.IConvertible.ToSingle(System.IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// The provider picks the decimal separator, so 1.5f may print as "1,5".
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
        /// float.Equals treats NaN as equal to NaN, so two NaN wrappers are Equals even though ==
        /// below finds a NaN wrapper unequal to float.NaN.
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

            NullableSingle cmpObj = obj as NullableSingle;

            return _value.Equals(cmpObj._value);
        }

        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// Uses float ==, so 0.0f and -0.0f match and NaN matches nothing.
        /// </summary>
        public static bool operator ==(NullableSingle x, float y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// A null wrapper throws NullReferenceException when unwrapped.
        /// </summary>
        public static implicit operator float(NullableSingle nullableSingle)
        {
            return nullableSingle.Value;
        }

        public static implicit operator NullableSingle(float floatValue)
        {
            return new NullableSingle(floatValue);
        }

        public static bool operator !=(NullableSingle x, float y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public float Value
        {
            get
            {
                return _value;
            }
        }
    }
}
