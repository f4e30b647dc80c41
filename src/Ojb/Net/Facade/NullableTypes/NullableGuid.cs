using System;

namespace Ojb.Net.Facade.NullableTypes
{
    /// <summary>
    /// Reference wrapper around a Guid, so a null reference can stand for a missing database value.
    /// _value never changes after construction.
    /// </summary>
    [Serializable]
    public class NullableGuid : System.IConvertible
    {
        private System.Guid
            _value;

        public NullableGuid(System.Guid value)
        {
            _value = value;
        }

        System.TypeCode System.IConvertible.GetTypeCode()
        {
            // Guid has no TypeCode of its own, so the wrapper reports Object.
            return System.TypeCode.Object;
        }

        bool System.IConvertible.ToBoolean(System.IFormatProvider provider)
        {
            // Guid does not implement IConvertible, so this and every numeric, char and DateTime
            // conversion below throw InvalidCastException.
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
            return Convert.ToSByte(Value);
        }

        float System.IConvertible.ToSingle(System.IFormatProvider provider)
        {
            return Convert.ToSingle(Value);
        }

        string System.IConvertible.ToString(System.IFormatProvider provider)
        {
            // The provider is ignored, so a Guid formats the same way under every culture.
            return Value.ToString();
        }

        object System.IConvertible.ToType(System.Type conversionType, System.IFormatProvider provider)
        {
            // Returns the boxed Guid only when conversionType is Guid itself; any other target
            // throws InvalidCastException.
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

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type test means a subclass instance, or a boxed Guid with the same value,
            // is never equal.
            if ((obj == null) ||
               this.GetType() != obj.GetType())
            {
                return false;
            }

            NullableGuid cmpObj = obj as NullableGuid;

            return _value.Equals(cmpObj._value);
        }

        public override int GetHashCode()
        {
            // The type hash is mixed in, which stays consistent with the same-type rule in Equals.
            return this.GetType().GetHashCode() ^ _value.GetHashCode();
        }

        /// <summary>
        /// A null wrapper equals no value. != is its exact negation and is true for null.
        /// </summary>
        public static bool operator == (NullableGuid x, System.Guid y)
        {
            // The cast to object makes this a plain reference test rather than a call back into an
            // equality operator.
            if (((object)x) == null)
                return false;
            else
                return x.Value == y;
        }

        /// <summary>
        /// Throws NullReferenceException when the wrapper is null, so a missing value must be
        /// checked first.
        /// </summary>
        public static implicit operator System.Guid(NullableGuid nullableValue)
        {
            return nullableValue.Value;
        }

        /// <summary>
        /// Returns a fresh instance every time, never null.
        /// </summary>
        public static implicit operator NullableGuid(System.Guid value)
        {
            return new NullableGuid(value);
        }

        public static bool operator !=(NullableGuid x, System.Guid y)
        {
            return ((object)x) == null || !(x.Value == y);
        }

        public System.Guid Value
        {
            get
            {
                return _value;
            }
        }
    }
}
