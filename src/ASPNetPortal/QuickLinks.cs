namespace ASPNetPortal
{
	/// <summary>
	/// The quick links module: the links of the module, as the Links module lists them.
	/// </summary>
	public abstract class QuickLinks : Links
	{
	}
}
