namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of basic entity
	/// </summary>
	#endregion
	public interface IHeadQuarters
		: IContactWithName, IContact, IBasicHeadQuarters
	{
		#region docs
		/// <summary>
		/// Residency address
		/// </summary>
		#endregion
		IAddress ResidencyAddress { get; }

		#region docs
		/// <summary>
		/// Office address
		/// </summary>
		#endregion
		IAddress OfficeAddress { get; }

		#region docs
		/// <summary>
		/// Invoice address
		/// </summary>
		#endregion
		IAddress InvoiceAddress { get; }

		#region docs
		/// <summary>
		/// Subordinated centers
		/// </summary>
		#endregion
		IBasicCenter[] Centers { get; }

		#region docs
		/// <summary>
		/// Subordinated persons
		/// </summary>
		#endregion
		IBasicPerson[] Persons { get; }
	}
}
