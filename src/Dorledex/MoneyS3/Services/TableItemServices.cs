namespace Dorledex.MoneyS3.Services
{
	/// <summary>
	/// Names of the user-field columns that hold a contact's Money S3 address keys and activities.
	/// </summary>
	public class TableItemServices
	{
		public static string AddressKeyFirm
		{
			get { return ASPNetPortal.Functions.GetStringFromAppSettings("UFAddressKeyFirm"); }
		}

		public static string AddressKeyPerson
		{
			get { return ASPNetPortal.Functions.GetStringFromAppSettings("UFAddressKeyPerson"); }
		}

		public static string ActivityFirm
		{
			get { return ASPNetPortal.Functions.GetStringFromAppSettings("UFActivityFirm"); }
		}
	}
}
