using System.Data;

namespace ASPNetPortal.Components.Contacts.PublicEntities
{
	/// <summary>
	/// The pattern a contact property's value must match in the browser, with the message shown when it doesn't.
	/// </summary>
	public class RegularExpression
	{
		protected string regExp;
		protected string errorMessage;

		public RegularExpression(DataRow row)
		{
			regExp = row["RegExp"].ToString();
			errorMessage = row["ErrorMessage"].ToString();
		}

		public string RegExp
		{
			get { return regExp; }
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}
	}
}
