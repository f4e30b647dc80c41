using System;

namespace Dorledex.Core
{
	/// <summary>
	/// Checks whether values convert to other types.
	/// </summary>
	public class ConvertFunctions
	{
		/// <summary>
		/// Whether the bytes make a Guid (exactly 16 of them).
		/// </summary>
		public static bool IsConvertibleToGuid(byte[] value)
		{
			return value != null && value.Length == 16;
		}

		public static bool IsConvertibleToGuid(string value)
		{
			return ASPNetPortal.Functions.IsConvertibleToGuid(value);
		}

		public static bool IsConvertibleToInt16(string value)
		{
			short result;
			return short.TryParse(value, out result);
		}

		public static bool IsConvertibleToInt32(string value)
		{
			int result;
			return int.TryParse(value, out result);
		}

		public static bool IsConvertibleToByte(string value)
		{
			byte result;
			return byte.TryParse(value, out result);
		}
	}
}
