namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Order of firm lists.
	/// </summary>
	public enum FirmSortField
	{
		NotSort,
		Name,
		City
	}
}
