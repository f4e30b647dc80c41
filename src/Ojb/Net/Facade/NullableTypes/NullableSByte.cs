/*
 * Keeps a signed byte in a class so null can stand for an absent value, with implicit conversions
 * to and from sbyte for ordinary use. The == and != operators compare with a raw sbyte and count
 * null as unequal, and Equals and GetHashCode key on runtime type and value. The explicit
 * IConvertible members forward the sbyte to Convert, which widens freely but throws
 * OverflowException when a negative value meets an unsigned target.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableSByte : System.IConvertible
    {
        /// <summary>
        /// Ranges from -128 to 127 and is set once in the constructor.
        /// </summary>
        private SByte _value;

        public NullableSByte(SByte value)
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
        /// Negative values throw OverflowException, so -1 fails while 127 gives 127.
        /// </summary>
        byte System.IConvertible.ToByte(System.IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        /// <summary>
        /// Convert.ToDateTime throws InvalidCastException for any sbyte.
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
        /// Convert.ToChar also rejects negative values with OverflowException, while 65 gives 'A'.
        /// </summary>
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

        long System.IConvertible.ToInt64(System.IFormatProvider provider)
        {
            return Convert.ToInt64(Value);
        }

        sbyte System.IConvertible.ToSByte(System.IFormatProvider provider)
        {
            return Value;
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

        uint System.IConvertible.ToUInt32(System.IFormatProvider provider)
        {
            return Convert.ToUInt32(Value);
        }

        /// <summary>
        /// As with the other unsigned targets, -5 throws OverflowException.
        /// </summary>
        ulong System.IConvertible.ToUInt64(System.IFormatProvider provider)
        {
            return Convert.ToUInt64(Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Only a NullableSByte of the exact type holding the same value is equal; other wrapper
        /// classes and a boxed sbyte are not.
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

            NullableSByte cmpObj = obj as NullableSByte;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// Pairs with Equals by hashing the same two inputs, type and value.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper never equals any sbyte here.
        /// </summary>
        public static bool operator == (NullableSByte x, sbyte y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Throws NullReferenceException if the wrapper is null.
        /// </summary>
        public static implicit operator sbyte(NullableSByte nullableSByte)
        {
            return nullableSByte.Value;
        }

        public static implicit operator NullableSByte(sbyte sbyteValue)
        {
            return new NullableSByte(sbyteValue);
        }

        /// <summary>
        /// Always the negation of ==, so it returns true for a null wrapper.
        /// </summary>
        public static bool operator !=(NullableSByte x, sbyte y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public SByte Value
        {
            get
            {
                return _value;
            }
        }
    }
}
