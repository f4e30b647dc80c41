using System;

using Ojb.Net.Facade.NullableTypes;

using Ixleria.Torlafen.Contacts.Register.Entities;
using Dorledex.SepNg2;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// Summary description for IProject.
	/// </summary>
	public interface IProject
	{
		#region Properties

		/// <summary>
		/// Get Id property
		/// </summary>
		int Id {get;}

		/// <summary>
		/// Get and Set IdProject property
		/// </summary>
		int IdProject {get;set;}

		/// <summary>
		/// Get CreatedDate property
		/// </summary>
		DateTime CreatedDate {get;}

		/// <summary>
		/// Get Creator property
		/// </summary>
		string Creator {get;}

		/// <summary>
		/// Get and Set IdProjectType property
		/// </summary>
		int IdProjectType {get;set;}

		/// <summary>
		/// Get ProjectType property
		/// </summary>
		string ProjectType {get;}

		/// <summary>
		/// Get and Set IdBusinessman property
		/// </summary>
		int IdBusinessman {get;set;}

		/// <summary>
		/// Get BusinessmanUserName property
		/// </summary>
		string BusinessmanUserName {get;}

		/// <summary>
		/// Get BusinessmanEmail
		/// </summary>
		string BusinessmanEmail {get;}

		/// <summary>
		/// Get BusinessmanUserFriendlyName property
		/// </summary>
		string BusinessmanUserFriendlyName {get;}

		/// <summary>
		/// Get and Set Name property
		/// </summary>
		string Name {get;set;}

		/// <summary>
		/// Get and Set Description property
		/// </summary>
		string Description {get;set;}

		/// <summary>
		/// Get and Set Budget property
		/// </summary>
		decimal Budget {get;set;}

		/// <summary>
		/// Get UsedBudget property
		/// </summary>
		decimal UsedBudget {get;}

		/// <summary>
		/// Get UsedBudgetBurden property
		/// </summary>
		decimal UsedBudgetBurden {get;}

		/// <summary>
		/// Get and Set IsActive property
		/// </summary>
		bool IsActive {get;set;}

		/// <summary>
		/// Get and Set ModifiedDate property
		/// </summary>
		DateTime ModifiedDate {get;set;}

		/// <summary>
		/// Get and Set ModifiedBy property
		/// </summary>
		string ModifiedBy {get;set;}

		/// <summary>
		/// Get and Set IdCustomer property
		/// </summary>
		NullableGuid IdCustomer {get;set;}

		/// <summary>
		/// Get and Set CustomerName property
		/// </summary>
		string CustomerName {get;set;}

		/// <summary>
		/// Get IsOverAllFirms
		/// </summary>
		bool IsOverAllFirms { get;}

		/// <summary>
		/// Get OrderID property
		/// </summary>
		int OrderID {get;}

		/// <summary>
		/// Get ProjectAllStages property
		/// </summary>
		IStage[] ProjectAllStages {get;}

		/// <summary>
		/// Get ProjectAllOpenStages property
		/// </summary>
		IStage[] ProjectAllOpenStages {get;}

		/// <summary>
		/// Get ProjectAllOpenStagesForCurrentUser property
		/// </summary>
		IStage[] ProjectAllOpenStagesForCurrentUser {get;}

		/// <summary>
		/// Get ProjectAllStagesForCurrentUser property
		/// </summary>
		IStage[] ProjectAllStagesForCurrentUser {get;}

		/// <summary>
		/// Get AllSepProjektHistorie collection
		/// </summary>
		ISepProjekthistorie[] AllSepProjektHistorie {get;}

		/// <summary>
		/// Get CanBeSetAsInactive property
		/// </summary>
		bool CanBeSetAsInactive {get;}

		/// <summary>
		/// Get and Set IdReference property
		/// </summary>
		NullableInt32 IdReference {get;set;}

		/// <summary>
		/// Get and Set IdPrimaryGroup property
		/// </summary>
		NullableInt32 IdPrimaryGroup {get; set;}

		/// <summary>
		/// Get and Set IdBusinessOpportunity property
		/// </summary>
		NullableInt32 IdBusinessOpportunity {get;set;}

		/// <summary>
		/// Get and Set BusinessOpportunityName property
		/// </summary>
		string BusinessOpportunityName { get; set; }


		/// <summary>
		/// Get and Set FinishDate property
		/// </summary>
		NullableDateTime FinishDate {get;set;}

		#endregion

		#region Methods

		/// <summary>
		/// Returns related IProjectType interface
		/// </summary>
		/// <returns></returns>
		IProjectType GetRelatedProjectType();

		/// <summary>
		/// Persist object into database
		/// </summary>
		void Persist();

		#endregion

	}
}
