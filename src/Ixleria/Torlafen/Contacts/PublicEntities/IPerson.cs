namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of primary entity - person
	/// </summary>
	#endregion
	public interface IPerson
		: IContactWithName, IContact, IBasicPerson
	{
		#region docs
		/// <summary>
		/// HomeAddress
		/// </summary>
		#endregion
		IAddress HomeAddress { get; }

		#region docs
		/// <summary>
		/// OfficeAddress
		/// </summary>
		#endregion
		IAddress OfficeAddress { get; }

		#region docs
		/// <summary>
		/// HQs superior to this person
		/// </summary>
		#endregion
		IBasicHeadQuarters[] HeadQuarters { get; }
	}
}
