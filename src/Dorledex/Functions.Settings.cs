namespace Dorledex
{
	public partial class Functions
	{
		/// <summary>
		/// See ASPNetPortal.Functions.GetBooleanFromAppSettings.
		/// </summary>
		public static bool GetBooleanFromAppSettings(string name)
		{
			// Forwards to the portal's reader so both read the same app settings.
			return ASPNetPortal.Functions.GetBooleanFromAppSettings(name);
		}
	}
}
