namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// Kind of a business opportunity's customer (CustomerType, the contact's type): a person.
	/// </summary>
	public enum BusinessOpportunityCustomerType
	{
		CD_PRSN = 1
	}
}
