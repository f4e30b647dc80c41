namespace Ixleria.Core.Customization.UserFields
{
	/// <summary>
	/// Where a group of user fields is placed on an entity's page (sent as @PlacementType); None
	/// asks for every placement.
	/// </summary>
	public enum PlacementTypes
	{
		None
	}
}
