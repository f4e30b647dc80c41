/*
 * Wraps a long so a field can be null for a missing value while still converting implicitly to and
 * from long. Equals demands the same runtime type and value, and GetHashCode uses the same two
 * inputs. The == and != operators test against a raw long and treat null as unequal. Each explicit
 * IConvertible member passes the wrapped long to the matching Convert overload.
 */
using System;

namespace Ojb.Net.Facade.NullableTypes
{
    [Serializable]
    public class NullableInt64 : System.IConvertible
    {
        /// <summary>
        /// The sole state; only the constructor writes it.
        /// </summary>
        private Int64 _value;

        public NullableInt64(Int64 value)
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
        /// Throws OverflowException for any value outside 0 to 255.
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

        /// <summary>
        /// Values past 2^53 may round, so 9007199254740993 becomes 9007199254740992.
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

        /// <summary>
        /// 3000000000 is above int.MaxValue and throws OverflowException.
        /// </summary>
        int System.IConvertible.ToInt32(System.IFormatProvider provider)
        {
            return Convert.ToInt32(Value);
        }

        long System.IConvertible.ToInt64(System.IFormatProvider provider)
        {
            return Value;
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
        /// Formats with the given provider, so the negative sign can vary by culture.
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
        /// Negative values such as -1 throw OverflowException.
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
        /// A boxed long never equals a wrapper here because the runtime types differ, even for the
        /// same number.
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

            NullableInt64 cmpObj = obj as NullableInt64;

            return _value.Equals(cmpObj._value);
        }

        /// <summary>
        /// XORing in the type hash keeps wrappers that are equal under Equals hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// False whenever x is null, for every y.
        /// </summary>
        public static bool operator ==(NullableInt64 x, long y)
        {
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the Value read.
        /// </summary>
        public static implicit operator Int64(NullableInt64 nullableInteger)
        {
            return nullableInteger.Value;
        }

        /// <summary>
        /// Allocates on each call; no instances are shared or cached.
        /// </summary>
        public static implicit operator NullableInt64(Int64 int64)
        {
            return new NullableInt64(int64);
        }

        public static bool operator !=(NullableInt64 x, long y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public Int64 Value
        {
            get
            {
                return _value;
            }
        }
    }
}
