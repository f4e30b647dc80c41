// Stands in for NullableTypes.NullableDateTime of the third-party NullableTypes library (not on
// NuGet). Only what Talteria.SubjectsRegisterClient calls: a date value type whose default
// is null (IsNull), made by ParseExact.
using System;

namespace NullableTypes
{
	[Serializable]
	public struct NullableDateTime
	{
		private DateTime value;
		private bool notNull;

		private NullableDateTime(DateTime value)
		{
			this.value = value;
			this.notNull = true;
		}

		/// <summary>
		/// True when there is no date (also the default of a field)
		/// </summary>
		public bool IsNull
		{
			get { return !notNull; }
		}

		/// <summary>
		/// The date in the exact format; throws FormatException as DateTime.ParseExact does
		/// </summary>
		public static NullableDateTime ParseExact(string s, string format, IFormatProvider provider)
		{
			return new NullableDateTime(DateTime.ParseExact(s, format, provider));
		}
	}
}
