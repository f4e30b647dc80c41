using System;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Common part of the nullable wrappers: a value or nothing (a database NULL). The value never
	/// changes after construction (an XML-serialized one gets it as it is read). Two wrappers are equal when their values are equal; a null
	/// reference counts as a wrapper without value.
	/// </summary>
	[Serializable]
	public abstract class NullableValue : IConvertible
	{
		/// <summary>
		/// The wrapped value, null when there is none
		/// </summary>
		protected object value;

		protected NullableValue(object value)
		{
			this.value = value;
		}

		/// <summary>
		/// True when there is no value
		/// </summary>
		public bool IsNull
		{
			get { return value == null; }
		}

		/// <summary>
		/// True when there is no value
		/// </summary>
		public bool _IsNull
		{
			get { return value == null; }
		}

		/// <summary>
		/// Text of the value; null when there is none
		/// </summary>
		public override string ToString()
		{
			return IsNull ? null : value.ToString();
		}

		public override bool Equals(object obj)
		{
			NullableValue other = obj as NullableValue;
			if (obj != null && (object)other == null)
				return false;
			return object.Equals(value, (object)other == null ? null : other.value);
		}

		public override int GetHashCode()
		{
			return IsNull ? 0 : value.GetHashCode();
		}

		public static bool operator ==(NullableValue x, NullableValue y)
		{
			return ((object)x == null) ? ((object)y == null || y.IsNull) : x.Equals(y);
		}

		public static bool operator !=(NullableValue x, NullableValue y)
		{
			return !(x == y);
		}

		#region IConvertible: converts the value (no value converts as null does)
		TypeCode IConvertible.GetTypeCode() { return IsNull ? TypeCode.Empty : Type.GetTypeCode(value.GetType()); }
		bool IConvertible.ToBoolean(IFormatProvider provider) { return Convert.ToBoolean(value, provider); }
		byte IConvertible.ToByte(IFormatProvider provider) { return Convert.ToByte(value, provider); }
		char IConvertible.ToChar(IFormatProvider provider) { return Convert.ToChar(value, provider); }
		DateTime IConvertible.ToDateTime(IFormatProvider provider) { return Convert.ToDateTime(value, provider); }
		decimal IConvertible.ToDecimal(IFormatProvider provider) { return Convert.ToDecimal(value, provider); }
		double IConvertible.ToDouble(IFormatProvider provider) { return Convert.ToDouble(value, provider); }
		short IConvertible.ToInt16(IFormatProvider provider) { return Convert.ToInt16(value, provider); }
		int IConvertible.ToInt32(IFormatProvider provider) { return Convert.ToInt32(value, provider); }
		long IConvertible.ToInt64(IFormatProvider provider) { return Convert.ToInt64(value, provider); }
		sbyte IConvertible.ToSByte(IFormatProvider provider) { return Convert.ToSByte(value, provider); }
		float IConvertible.ToSingle(IFormatProvider provider) { return Convert.ToSingle(value, provider); }
		string IConvertible.ToString(IFormatProvider provider) { return Convert.ToString(value, provider); }
		object IConvertible.ToType(Type conversionType, IFormatProvider provider) { return Convert.ChangeType(value, conversionType, provider); }
		ushort IConvertible.ToUInt16(IFormatProvider provider) { return Convert.ToUInt16(value, provider); }
		uint IConvertible.ToUInt32(IFormatProvider provider) { return Convert.ToUInt32(value, provider); }
		ulong IConvertible.ToUInt64(IFormatProvider provider) { return Convert.ToUInt64(value, provider); }
		#endregion
	}
}
