using System;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IResourceSpent.
	/// </summary>
	public interface IResourceSpent
	{
		#region Properties

		/// <summary>
		/// Get IdResourceSpent
		/// </summary>
		int IdResourceSpent {get;}

		/// <summary>
		/// Get and Set IsActive property
		/// </summary>
		bool IsActive {get;set;}

		/// <summary>
		/// Get and Set IsInvoiced property
		/// </summary>
		bool IsInvoiced {get;set;}

		/// <summary>
		/// Get and Set Duration property
		/// </summary>
		double Duration {get;set;}

		/// <summary>
		/// Get and Set Date property
		/// </summary>
		DateTime Date {get;set;}

		/// <summary>
		/// Get and Set IdBug property
		/// </summary>
		int IdBug {get;set;}

		/// <summary>
		/// Get and Set IdResourceSpentType property
		/// </summary>
		int IdResourceSpentType {get;set;}

		/// <summary>
		/// Get and Set IdSlot property
		/// </summary>
		int IdSlot {get;set;}

		/// <summary>
		/// Get and Set IdWorker property
		/// </summary>
		int IdWorker {get;set;}

		/// <summary>
		/// Get and Set Description property
		/// </summary>
		string Description {get;set;}		
		
		/// <summary>
		/// Get and Set Bug property
		/// </summary>
		IBug Bug {get;set;}

		/// <summary>
		/// Get and Set ResourceSpentType property
		/// </summary>
		IResourceSpentType ResourceSpentType {get;set;}

		/// <summary>
		/// Get and Set Slot property
		/// </summary>
		ISlot Slot {get;set;}

		/// <summary>
		/// Get and Set Worker property
		/// </summary>
		IUser Worker {get;set;}

		/// <summary>
		/// Get and Set CreatedDate property
		/// </summary>
		DateTime CreatedDate {get;set;}

		/// <summary>
		/// Get and Set CreatedBy property
		/// </summary>
		string CreatedBy {get;set;}

		/// <summary>
		/// Get and Set ModifiedDate property
		/// </summary>
		Ixleria.Torlafen.Contacts.Support.NullableDateTime ModifiedDate {get;set;}

		/// <summary>
		/// Get and Set ModifiedBy property
		/// </summary>
		string ModifiedBy {get;set;}

		/// <summary>
		/// Get and Set Price property
		/// </summary>
		decimal Price {get;set;}

		#endregion

		#region Methods

		/// <summary>
		/// Persist object into database
		/// </summary>
		void Persist();

		#endregion

	}
}
