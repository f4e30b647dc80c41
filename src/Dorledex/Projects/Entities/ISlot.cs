using System;

using Dorledex.SepNg2;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for ISlot.
	/// </summary>
	public interface ISlot
	{
		#region Properties

		/// <summary>
		/// Get and set IdSlot property
		/// </summary>
		int IdSlot {get;set;}
      
		/// <summary>
		/// Get CreatedBySlot property
		/// </summary>
		string CreatedBySlot {get;}

		/// <summary>
		/// Get CreatedDateSlot property
		/// </summary>
		DateTime CreatedDateSlot {get;}

		/// <summary>
		/// Get IdSlotHistory property
		/// </summary>
		int IdSlotHistory {get;}

		/// <summary>
		/// Get and set IdStage property
		/// </summary>
		int IdStage {get; set;}
		
		/// <summary>
		/// Get and set IdSlotState property
		/// </summary>
		int IdSlotState {get; set;}

		/// <summary>
		/// Get and set IdTeamLeader property
		/// </summary>
		int IdTeamLeader {get;set;}

		/// <summary>
		/// Get and set Name property
		/// </summary>
		string Name {get;set;}

		/// <summary>
		/// Get and set DueDate property
		/// </summary>
		DateTime DueDate {get; set;}

		/// <summary>
		/// Get and set Budget property
		/// </summary>
		decimal Budget {get; set;}
      
		/// <summary>
		/// Get and set ModifiedDate property
		/// </summary>
		DateTime ModifiedDate {get; set;}

		/// <summary>
		/// Get and set ModifiedBy property
		/// </summary>
		string ModifiedBy {get; set;}

		/// <summary>
		/// Get and set IsActive property
		/// </summary>
		bool IsActive {get; set;}

		/// <summary>
		/// Get SlotState property
		/// </summary>
		ISlotState SlotState { get; }

		/// <summary>
		/// Get SlotTeamLeader property
		/// </summary>
		IUser SlotTeamLeader { get; }

		/// <summary>
		/// Get SlotTeamLeader friendlyname property
		/// </summary>
		string SlotTeamLeaderUserFriendlyName {get;}

		/// <summary>
		/// Get Stage property
		/// </summary>
		IStage Stage { get; }

		/// <summary>
		/// Get UsedBudget property
		/// </summary>
		decimal UsedBudget { get; }

		/// <summary>
		/// Get AllSepUsekHistorie collection
		/// </summary>
		ISepUsekhistorie[] AllSepUsekHistorie {get;}

		/// <summary>
		/// Get AllSpentResources collection
		/// </summary>
		IResourceSpent[] AllSpentResources {get;}

		/// <summary>
		/// Get AllSepProvedenaprace collection
		/// </summary>
		ISepProvedenaprace[] AllSepProvedenaprace {get;}

		/// <summary>
		/// Get AllAllowedUsers property
		/// </summary>
		IUser[] AllAllowedUsers {get;}

		#endregion

		#region Methods

		/// <summary>
		/// Persist object in database
		/// </summary>
		void Persist();

		/// <summary>
		/// Delete resourcespenttype object
		/// </summary>
		/// <param name="rst"></param>
		void DeleteResourceSpentType(ResourceSpentType rst);

		/// <summary>
		/// Add resourcespenttype object
		/// </summary>
		/// <param name="rst"></param>
		void AddResourceSpentType(ResourceSpentType rst);

		/// <summary>
		/// Delete user object
		/// </summary>
		/// <param name="usr"></param>
		void DeleteUser(User usr);

		/// <summary>
		/// Add user object 
		/// </summary>
		/// <param name="usr"></param>
		void AddUser(User usr);

		#endregion

	}
}
