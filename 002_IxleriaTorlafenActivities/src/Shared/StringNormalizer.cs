using System;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Normalises and checks the text properties of the entities.
	/// </summary>
	public class StringNormalizer
	{
		/// <summary>
		/// Trims the text; an empty or blank text becomes null.
		/// </summary>
		public static string NormalizeEmptyString(string value)
		{
			if (value == null) return null;
			value = value.Trim();
			return value.Length == 0 ? null : value;
		}

		/// <summary>
		/// Throws when the text is longer than the property allows.
		/// </summary>
		public static void CheckPropertyLength(string value, string propertyName, int maximumLength)
		{
			if (value != null && value.Length > maximumLength)
				throw new ArgumentException("The '" + propertyName + "' property may be at most " + maximumLength + " characters long.", propertyName);
		}

		/// <summary>
		/// Throws when a required text is missing.
		/// </summary>
		public static void CheckNotNullProperty(string propertyName, string value)
		{
			if (value == null)
				throw new ArgumentNullException(propertyName, "The '" + propertyName + "' property must be filled.");
		}
	}
}
