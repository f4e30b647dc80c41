namespace ASPNetPortal.DesktopModules.Documents
{
	/// <summary>
	/// The documents of one person (Documents tab of the person detail).
	/// </summary>
	public abstract class PersonDocument : Document
	{
	}
}
