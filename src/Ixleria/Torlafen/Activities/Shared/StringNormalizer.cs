using System;
using TALTERIA.CRM.Core.Exceptions.Activities;
using TALTERIA.CRM.Core.Exceptions.Contacts;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Checks and normalizes the text properties of the business entities.
	/// </summary>
	public class StringNormalizer
	{
		/// <summary>
		/// An empty (or blank) text becomes null.
		/// </summary>
		public static string NormalizeEmptyString(string value)
		{
			if (value == null || value.Trim().Length == 0)
				return null;
			return value;
		}

		public static void CheckNotNullProperty(string propertyName, string value)
		{
			if (value == null)
				throw new IncorrectParameterException(propertyName);
		}

		public static void CheckPropertyLength(string value, string propertyName, int maximumLength)
		{
			if (value != null && value.Length > maximumLength)
				throw new PropertyLengthExceededException(propertyName + " is longer than " + maximumLength + " characters.");
		}
	}
}
