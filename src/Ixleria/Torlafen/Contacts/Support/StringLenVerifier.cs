using TALTERIA.CRM.Core.Exceptions.Contacts;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Checks of the text properties of the contact entities.
	/// </summary>
	public class StringLenVerifier
	{
		/// <summary>
		/// Throws PropertyLengthExceededException when the value is longer than the column allows.
		/// </summary>
		public static void VerifyStringPropertyMaxLen(string value, int maxLength, string propertyName)
		{
			if (value != null && value.Length > maxLength)
				throw new PropertyLengthExceededException(propertyName + " is longer than " + maxLength + " characters.");
		}

		/// <summary>
		/// An empty text is stored as null.
		/// </summary>
		public static string EmptyStringToNull(string value)
		{
			if (value == null || value.Length == 0)
				return null;
			return value;
		}
	}
}
