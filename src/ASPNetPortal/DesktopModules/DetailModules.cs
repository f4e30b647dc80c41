namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	/// Tabs of the firm detail module that other modules return to (FirmBookmarkID).
	/// </summary>
	public class FirmModule
	{
		public enum Tabs
		{
			Documents = 6
		}
	}

	/// <summary>
	/// Tabs of the person detail module that other modules return to (PersonBookmarkID).
	/// </summary>
	public class PersonModule
	{
		public enum Tabs
		{
			Documents = 3
		}
	}
}
