namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Types of the contacts with user-defined fields, the values of Ixleria.Core.ExternalTypes.
	/// </summary>
	public enum ExternalTypes
	{
		Firm = Ixleria.Core.ExternalTypes.Firm,
		Person = Ixleria.Core.ExternalTypes.Person
	}
}
