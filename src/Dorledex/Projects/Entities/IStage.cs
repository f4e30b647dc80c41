using System;

using Ixleria.Torlafen.Contacts.PublicEntities;
using Dorledex.SepNg2;

using Ojb.Net.Facade.NullableTypes;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IStage.
	/// </summary>
	public interface IStage
	{
		#region Properties

		/// <summary>
		/// Gets IdStageHistory property
		/// </summary>
		int IdStageHistory {get;}

		/// <summary>
		/// Get and Set IdStage property 
		/// </summary>
		int IdStage {get;set;}

		/// <summary>
		/// Get and Set Name property
		/// </summary>
		string Name {get;set;}

		/// <summary>
		/// Gets and Set IdProjectManager property
		/// </summary>
		int IdProjectManager {get;set;}

		/// <summary>
		/// Get StageProjectManager property
		/// </summary>
		ISepVedouciprojektu StageProjectManager {get;}

		/// <summary>
		/// Gets ProjectManagerUserName property
		/// </summary>
		string ProjectManagerUserName {get;}

		/// <summary>
		/// Gets ProjectManagerUserFriendlyName property
		/// </summary>
		string ProjectManagerUserFriendlyName {get;}

		/// <summary>
		/// Get and Set DueDate property
		/// </summary>
		DateTime DueDate {get;set;}

		/// <summary>
		/// Get and Set Budget property
		/// </summary>
		decimal Budget {get;set;}

		/// <summary>
		/// Gets UsedBudget property
		/// </summary>
		decimal UsedBudget {get;}

		/// <summary>
		/// Get and Set BudgetForExternal property
		/// </summary>
		NullableDecimal BudgetForExternal {get;set;}

		/// <summary>
		/// Get and Set IsActive property
		/// </summary>
		bool IsActive {get;set;}

		/// <summary>
		/// Get and Set IdCustomer property
		/// </summary>
		NullableGuid IdCustomer { get;set;}

		/// <summary>
		/// Get Customer property
		/// </summary>
		IBasicHeadQuarters Customer { get;}

		/// <summary>
		/// Get CustomerName property
		/// </summary>
		string CustomerName {get;}

		/// <summary>
		/// Get RedirectURLToCustomer property
		/// </summary>
		string RedirectURLToCustomer {get;}

		/// <summary>
		/// Get StageAllSlots property
		/// </summary>
		ISlot[] StageAllSlots {get;}

		/// <summary>
		/// Get StageAllOpenSlots property
		/// </summary>
		ISlot[] StageAllOpenSlots {get;}

		/// <summary>
		/// Get StageAllOpenSlotsForCurrentUser property
		/// </summary>
		ISlot[] StageAllOpenSlotsForCurrentUser {get;}

		/// <summary>
		/// Get StageAllSlotsForCurrentUser property
		/// </summary>
		ISlot[] StageAllSlotsForCurrentUser { get;}

		/// <summary>
		/// Get Creator property 
		/// </summary>
		string Creator {get;}

		/// <summary>
		/// Get CreatedDate property
		/// </summary>
		DateTime CreatedDate {get;}
		
		/// <summary>
		/// Get and Set ProjectId property
		/// </summary>
		int ProjectId {get;set;}

		/// <summary>
		/// Get and Set ModifiedDate property
		/// </summary>
		DateTime ModifiedDate {get; set;}

		/// <summary>
		/// Get and Set ModifiedBy property
		/// </summary>
		string ModifiedBy {get; set;}

		/// <summary>
		/// Get and Set IdStageState property
		/// </summary>
		int IdStageState {get; set;}

		/// <summary>
		/// Get StageStateName property 
		/// </summary>
		string StageStateName { get; }

		/// <summary>
		/// Get Project property 
		/// </summary>
		IProject Project { get; }

		/// <summary>
		/// Get AllSepEtapaHistorie collection property
		/// </summary>
		ISepEtapahistorie[] AllSepEtapaHistorie {get;}

		/// <summary>
		/// Get CanBeSetAsInactive
		/// </summary>
		bool CanBeSetAsInactive { get;}

		/// <summary>
		/// Get and Set IdReference property
		/// </summary>
		 NullableInt32 IdReference {get;set;}

		#endregion

		#region Methods

		/// <summary>
		/// Returns StageState property
		/// </summary>
		/// <returns></returns>
		IStageState GetRelatedStageState();

		/// <summary>
		/// Persist object in database
		/// </summary>
		void Persist();

		#endregion

	}
}
