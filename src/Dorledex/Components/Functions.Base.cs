namespace Dorledex.Components
{
	/// <summary>
	/// The CRM pages' helpers extend the shared ones of the web controls: callers name
	/// Dorledex.Components.Functions.GetCurrentFullURL, RepairInvalidCharactersInJSStrings ...
	/// </summary>
	public partial class Functions : Dorledex.Functions
	{
	}
}
