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
		private const string className = "Ixleria.Torlafen.Activities.Services.BusinessOpportunityServices";

		public static IBusinessOpportunity GetBusinessOpportunityByPrimaryKey(int primaryKey)
		{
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

		/// <summary>
		/// All (open, cancelled and closed) business opportunities of the customer.
		/// </summary>
		public static IBusinessOpportunity[] ListBusinessOpportunitiesForCustomer(Guid customerId)
		{
			try
			{
				DataTable data = BusinessOpportunityDataServices.ListBusinessOpportunitiesForCustomer(customerId);
				IBusinessOpportunity[] opportunities = new IBusinessOpportunity[data.Rows.Count];
				for (int i = 0; i < opportunities.Length; i++)
					opportunities[i] = new BusinessOpportunity(data.Rows[i]);
				return opportunities;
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
