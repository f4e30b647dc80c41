namespace Ixleria.Core
{
	/// <summary>
	/// Entity that user-defined fields hang on: its key and its type.
	/// </summary>
	public interface IKeyEntity
	{
		/// <summary>
		/// (Read-only) Primary id of the entity as text.
		/// </summary>
		string PrimaryId { get; }

		/// <summary>
		/// (Read-only) Type of the entity, a value of ExternalTypes.
		/// </summary>
		int ExternalType { get; }
	}

	/// <summary>
	/// Types of the entities with user-defined fields (stored as ExternalType): the numbers the code
	/// writes into UserField (a person 1, a firm 3, an activity 5); the Czech and older names are the
	/// same values, and a BO's contract fields are those of the activity type.
	/// </summary>
	public enum ExternalTypes
	{
		NoExternalType = -1,
		Firm = 3,
		Firma = Firm,
		Person = 1,
		Osoba = Person,
		Contact = Person,
		HeadQuarters = 2,
		Activity = 5,
		BusinessOpportunity = 4,
		Activities_BO = BusinessOpportunity,
		BONameContract = Activity
	}
}
