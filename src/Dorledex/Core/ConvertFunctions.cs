using System;
using System.Globalization;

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

		/// <summary>
		/// The number a stored text holds, with a dot or a comma as the decimal separator ("1250.5",
		/// "1250,5"); 0 when it holds none.
		/// </summary>
		public static double ConvertStringToDouble(object value)
		{
			double result;
			if (double.TryParse(Convert.ToString(value).Trim().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return result;
			return 0;
		}
	}
}
