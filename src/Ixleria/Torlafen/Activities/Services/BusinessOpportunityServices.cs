using System;
using System.Data;
using System.Diagnostics;

using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Services of the business opportunities.
	/// </summary>
	public partial class BusinessOpportunityServices
	{
		/// <summary>
		/// The category used for the trace output.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.Services.BusinessOpportunityServices";

		public static IBusinessOpportunity GetBusinessOpportunityByPrimaryKey(int primaryKey)
		{
			// Only SystemException is wrapped, for example a failed cast in the DataRow
			// constructor; other exceptions pass through unchanged.
			try
			{
				Trace.Write("Processing the GetBusinessOpportunityByPrimaryKey(" + primaryKey + ") service.", className);
				return new BusinessOpportunity(BusinessOpportunityDataServices.GetBusinessOpportunityByPrimaryKey(primaryKey));
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		public static int GetBusinessOpportunityPrimaryKeyByExternalId(Guid externalId)
		{
			try
			{
				return BusinessOpportunityDataServices.GetBusinessOpportunityPrimaryKeyByExternalId(externalId);
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		/// <summary>
		/// An empty table gives an empty array. A row that fails to convert stops the whole list.
		/// </summary>
		private static IBusinessOpportunity[] FromTable(DataTable data)
		{
			IBusinessOpportunity[] opportunities = new IBusinessOpportunity[data.Rows.Count];
			for (int i = 0; i < opportunities.Length; i++)
				opportunities[i] = new BusinessOpportunity(data.Rows[i]);
			return opportunities;
		}

		/// <summary>
		/// All (open, cancelled and closed) business opportunities of the customer.
		/// </summary>
		public static IBusinessOpportunity[] ListBusinessOpportunitiesForCustomer(Guid customerId)
		{
			try
			{
				return FromTable(BusinessOpportunityDataServices.ListBusinessOpportunitiesForCustomer(customerId));
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		public static IBusinessOpportunity[] ListAllBusinessOpportunities()
		{
			try
			{
				return FromTable(BusinessOpportunityDataServices.ListAllBusinessOpportunities());
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		public static IBusinessOpportunity[] ListAllOpenBusinessOpportunities()
		{
			try
			{
				return FromTable(BusinessOpportunityDataServices.ListAllOpenBusinessOpportunities());
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		/// <summary>
		/// All (open, cancelled and closed) business opportunities the user manages.
		/// </summary>
		public static IBusinessOpportunity[] ListAllBusinessOpportunitiesForUser(int userId)
		{
			try
			{
				return FromTable(BusinessOpportunityDataServices.ListAllBusinessOpportunitiesForUser(userId));
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		/// <summary>
		/// The reasons a business opportunity can be cancelled for.
		/// </summary>
		public static DataTable GetBOCancelationReasons()
		{
			try
			{
				return BusinessOpportunityDataServices.GetBOCancelationReasons();
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}
		/// <summary>
		/// Stores the new business opportunity (created by the signed-in user); returns it as
		/// stored.
		/// </summary>
		public static IBusinessOpportunity CreateBusinessOpportunity(IBusinessOpportunity opportunity)
		{
			try
			{
				// Returns a new object built from the stored row, so the key, the dates and the
				// names come from the database, not from the argument.
				return new BusinessOpportunity(BusinessOpportunityDataServices.CreateBusinessOpportunity(opportunity));
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateBusinessOpportunityException(exception);
			}
		}

		public static IBusinessOpportunity UpDateBusinessOpportunity(IBusinessOpportunity opportunity)
		{
			try
			{
				// Sets the modifier on the caller's object before storing, so the argument stays
				// changed even when storing fails.
				opportunity.ModifiedById = Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId;
				return new BusinessOpportunity(BusinessOpportunityDataServices.UpDateBusinessOpportunity(opportunity));
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateBusinessOpportunityException(exception);
			}
		}

		public static void DeleteBusinessOpportunity(int primaryKey)
		{
			try
			{
				// The full opportunity is loaded first because the data layer deletes by object.
				// An unknown key throws from GetBusinessOpportunityByPrimaryKey before anything is
				// deleted.
				BusinessOpportunityDataServices.DeleteBusinessOpportunity(GetBusinessOpportunityByPrimaryKey(primaryKey));
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateBusinessOpportunityException(exception);
			}
		}

		public static Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson[] ListContactPersonsForBusinessOpportunity(int opportunityId)
		{
			try
			{
				DataTable data = BusinessOpportunityDataServices.ListContactPersonsForBusinessOpportunity(opportunityId);
				Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson[] persons = new Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson[data.Rows.Count];
				for (int i = 0; i < persons.Length; i++)
					persons[i] = new Ixleria.Torlafen.Contacts.PublicEntities.BasicPerson(data.Rows[i]);
				return persons;
			}
			catch (SystemException exception)
			{
				throw new UnableToGetBusinessOpportunityDataException(exception);
			}
		}

		public static void AddContactPersonToBusinessOpportunity(int opportunityId, Guid contactPersonId)
		{
			try
			{
				BusinessOpportunityDataServices.AddContactPersonToBusinessOpportunity(opportunityId, contactPersonId);
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateBusinessOpportunityException(exception);
			}
		}

		// The inline saves of the opportunity's header: one value changed and the opportunity stored.
		public static bool ChangeInternalPhase(int opportunityId, int phaseId)
		{
			// There is no try block: failures arrive already wrapped by the load or the update.
			// The method returns true or throws, never false. Every other value is written back as
			// it was loaded.
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			opportunity.PhaseId = phaseId;
			// The stored copy that the update returns is discarded.
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static bool ChangeExpectedReceipts(int opportunityId, decimal expectedReceipts)
		{
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			opportunity.ExpectedReceipts = expectedReceipts;
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static bool ChangeExpectedCosts(int opportunityId, decimal expectedCosts)
		{
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			opportunity.ExpectedCosts = expectedCosts;
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static bool ChangeExpectedContractDate(int opportunityId, DateTime expectedContractDate)
		{
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			opportunity.ExpectedContractDate = expectedContractDate;
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static bool ChangeExpectedLaunchDate(int opportunityId, Ixleria.Torlafen.Activities.Shared.NullableDateTime expectedLaunchDate)
		{
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			// The setter turns a null argument into NullableDateTime.Null.
			opportunity.ExpectedLaunchDate = expectedLaunchDate;
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static bool ChangeBackPayInPercent(int opportunityId, int backPayInPercent)
		{
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			opportunity.BackPayInPercent = backPayInPercent;
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static bool ChangeSuccessProbability(int opportunityId, byte successProbability)
		{
			IBusinessOpportunity opportunity = GetBusinessOpportunityByPrimaryKey(opportunityId);
			opportunity.SuccessProbability = successProbability;
			UpDateBusinessOpportunity(opportunity);
			return true;
		}

		public static void RemoveContactPersonFromBusinessOpportunity(int opportunityId, Guid contactPersonId)
		{
			try
			{
				BusinessOpportunityDataServices.RemoveContactPersonFromBusinessOpportunity(opportunityId, contactPersonId);
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateBusinessOpportunityException(exception);
			}
		}
	}
}
