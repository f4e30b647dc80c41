namespace Ixleria.Torlafen.Contacts.PublicEntities.Search
{
	/// <summary>
	/// How the filled fields of a search example are matched: Or/OR/Common/Default/ActiveContact/U
	/// join the fields with OR, And/ExactMatch with AND; Exact/ExactMatch compare whole values
	/// (Exact's escaped for LIKE), StartsExactly matches the beginning, LIKE takes the values as
	/// patterns (with %), the others find the value anywhere in the field.
	/// </summary>
	public enum Type
	{
		Or,
		OR = Or,
		Common,
		Default,
		ActiveContact,
		U,
		And,
		Exact,
		ExactMatch,
		StartsExactly,
		LIKE
	}
}
