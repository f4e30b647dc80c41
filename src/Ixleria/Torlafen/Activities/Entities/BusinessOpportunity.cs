using System;
using System.Collections;
using System.Data;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// A sales opportunity (a row of the opportunity procedures). Of the expected receipts, the
	/// part above the expected costs is counted at the contract date and the costs part at the
	/// launch date; the back pay is BackPayInPercent of the receipts.
	/// </summary>
	[Serializable]
	public class BusinessOpportunity : IBusinessOpportunity
	{
		/// <summary>
		/// The longest texts the database holds.
		/// </summary>
		public enum BusinessOpportunityStringsMaximumLengths
		{
			/// <summary>
			/// NormalizeAndCheckIntegrity rejects a name longer than this value of 512.
			/// </summary>
			Name = 512,
			CancelationReasonText = 1000
		}

		/// <summary>
		/// The success probability an opportunity made in the call centre starts with (still open).
		/// </summary>
		public enum BOState
		{
			InProgressIn = 0
		}

		/// <summary>
		/// An id of -1 means not set: Goal, Product, Area and Source return null for it, and the
		/// DataRow constructor falls back to -1 for missing ids. Back pay, customer type and
		/// quality start at 0.
		/// </summary>
		private int primaryKey = -1, backPayInPercent, customerType, goalId = -1, phaseId = -1, quality, creatorId = -1,
			modifiedById = -1, accountManagerId = -1, productId = -1, areaId = -1, sourceId = -1, cancelationReasonId = -1;
		private Guid externalId, customerId;
		private string name, description, customerName, contactPersonName, qualityName, creatorName, modifiedByName,
			accountManagerName, cancelationMainReasonText, cancelationReasonText;
		private NullableGuid contactPersonId = NullableGuid.Null;
		private decimal expectedReceipts, expectedCosts;
		/// <summary>
		/// A new object takes the current time; the DataRow constructor overwrites it with the
		/// stored date.
		/// </summary>
		private DateTime expectedContractDate, createdDate = DateTime.Now;
		private NullableDateTime expectedLaunchDate = NullableDateTime.Null, lastModificationDate = NullableDateTime.Null,
			lastBOActivityDate = NullableDateTime.Null;
		private byte successProbability;

		/// <summary>
		/// A new opportunity created by the signed-in user.
		/// </summary>
		public BusinessOpportunity(string name, string description, Guid customerId, int goalId, int phaseId, decimal expectedReceipts,
			decimal expectedCosts, DateTime expectedContractDate, NullableDateTime expectedLaunchDate, byte successProbability, int quality,
			int accountManagerId, int areaId, int productId, int sourceId, Guid externalId)
		{
			this.name = name;
			this.description = description;
			this.customerId = customerId;
			this.goalId = goalId;
			this.phaseId = phaseId;
			this.expectedReceipts = expectedReceipts;
			this.expectedCosts = expectedCosts;
			this.expectedContractDate = expectedContractDate;
			// Goes through the property so that a null argument is stored as NullableDateTime.Null
			// and ExpectedBackPayDateInStatistic can test IsNull.
			ExpectedLaunchDate = expectedLaunchDate;
			this.successProbability = successProbability;
			this.quality = quality;
			this.accountManagerId = accountManagerId;
			this.areaId = areaId;
			this.productId = productId;
			this.sourceId = sourceId;
			this.externalId = externalId;
			// The creator is whoever is signed in when the object is built, so CanUpDate always
			// grants that user access to an unsaved opportunity.
			this.creatorId = Context.LoggedUserId;
		}

		/// <summary>
		/// A new opportunity with no external id and the given back pay (the callers of the call centre
		/// and the new-customer page).
		/// </summary>
		public BusinessOpportunity(string name, string description, Guid customerId, int goalId, int phaseId, decimal expectedReceipts,
			decimal expectedCosts, DateTime expectedContractDate, NullableDateTime expectedLaunchDate, byte successProbability, int quality,
			int accountManagerId, int areaId, int productId, int sourceId, int backPayInPercent)
			: this(name, description, customerId, goalId, phaseId, expectedReceipts, expectedCosts, expectedContractDate,
				expectedLaunchDate, successProbability, quality, accountManagerId, areaId, productId, sourceId, Guid.Empty)
		{
			// Runs after the chained constructor, so the external id stays Guid.Empty and only the
			// back pay is added.
			this.backPayInPercent = backPayInPercent;
		}

		public BusinessOpportunity(DataRow data)
		{
			// No fallback here: a missing or null key makes Convert.ToInt32 throw, and the
			// services wrap that as a SystemException.
			this.primaryKey = Convert.ToInt32(data["id_BusinessOpportunity"]);
			this.backPayInPercent = Int(data, "BackPayInPercent", 0);
			this.externalId = (Guid)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "ExternalId", Guid.Empty);
			this.name = DbToBusinessTypesConverter.GetNullableString(data, "Name");
			this.description = DbToBusinessTypesConverter.GetNullableString(data, "Description");
			this.customerId = (Guid)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "CustomerId", Guid.Empty);
			this.customerName = DbToBusinessTypesConverter.GetNullableString(data, "CustomerName");
			this.customerType = Int(data, "CustomerType", 0);
			this.contactPersonId = DbToBusinessTypesConverter.GetNullableGuid(data, "ContactPersonId");
			this.contactPersonName = DbToBusinessTypesConverter.GetNullableString(data, "ContactPersonName");
			this.goalId = Int(data, "BusinessGoalId", -1);
			this.phaseId = Int(data, "BusinessOpportunityPhaseId", -1);
			this.expectedReceipts = Convert.ToDecimal(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "ExpectedReceipts", 0m));
			// Costs fall back to -1 and receipts to 0. Store counts costs only above zero, so -1
			// and 0 give the same Store.
			this.expectedCosts = Convert.ToDecimal(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "ExpectedCosts", -1m));
			// The cast throws when the column holds something other than a DateTime.
			this.expectedContractDate = (DateTime)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "ExpectedContractDate", DateTime.MinValue);
			this.expectedLaunchDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "ExpectedLaunchDate");
			// Convert.ToByte throws for values outside 0..255. The 100% limit is checked only in
			// NormalizeAndCheckIntegrity.
			this.successProbability = Convert.ToByte(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "SuccessProbability", 0));
			this.quality = Int(data, "Quality", 0);
			this.qualityName = DbToBusinessTypesConverter.GetNullableString(data, "QualityName");
			this.createdDate = (DateTime)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "CreatedDate", DateTime.MinValue);
			this.creatorId = Int(data, "CreatorId", -1);
			this.creatorName = DbToBusinessTypesConverter.GetNullableString(data, "CreatorName");
			this.lastModificationDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "LastModificationDate");
			this.modifiedById = Int(data, "IdModifiedBy", -1);
			this.modifiedByName = DbToBusinessTypesConverter.GetNullableString(data, "ModifiedByName");
			this.accountManagerId = Int(data, "AccountManagerId", -1);
			this.accountManagerName = DbToBusinessTypesConverter.GetNullableString(data, "AccountManagerName");
			this.productId = Int(data, "ProductId", -1);
			this.areaId = Int(data, "BusinessAreaId", -1);
			this.sourceId = Int(data, "OpportunitySourceId", -1);
			this.cancelationReasonId = Int(data, "CancelationReasonId", -1);
			this.cancelationMainReasonText = DbToBusinessTypesConverter.GetNullableString(data, "CancelationMainReasonText");
			this.cancelationReasonText = DbToBusinessTypesConverter.GetNullableString(data, "CancelationReasonText");
			this.lastBOActivityDate = DbToBusinessTypesConverter.GetNullableDateTime(data, "LastBOActivityDate");
		}

		/// <summary>
		/// Reads an int column with the given fallback; used for every int field except the primary
		/// key.
		/// </summary>
		private static int Int(DataRow data, string column, int defaultValue)
		{
			return Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, column, defaultValue));
		}

		/// <summary>
		/// Trims the texts, then checks the name, the customer, the phase and the percentages.
		/// </summary>
		public bool NormalizeAndCheckIntegrity(out ArrayList integrityErrors)
		{
			// A new list is made on each call, and the method returns true only when that list
			// stays empty.
			integrityErrors = new ArrayList();
			// Normalizing runs before the checks, so the checks judge the normalized texts. The
			// object is changed even when the method returns false.
			this.name = StringNormalizer.NormalizeEmptyString(this.name);
			this.description = StringNormalizer.NormalizeEmptyString(this.description);
			this.cancelationReasonText = StringNormalizer.NormalizeEmptyString(this.cancelationReasonText);
			if (this.name == null)
				integrityErrors.Add("The 'Name' property must be filled.");
			else if (this.name.Length > (int)BusinessOpportunityStringsMaximumLengths.Name)
				integrityErrors.Add("The 'Name' property may be at most " + (int)BusinessOpportunityStringsMaximumLengths.Name + " characters long.");
			// Guid.Empty stands for no customer, and it is also the fallback of the DataRow
			// constructor.
			if (this.customerId == Guid.Empty)
				integrityErrors.Add("The opportunity must have a customer.");
			// An unset phase (-1) fails here unless the phase list holds that key.
			if (!BusinessOpportunityPhases.ItemWithPrimaryKeyExists(this.phaseId))
				integrityErrors.Add("The phase " + this.phaseId + " does not exist.");
			// The value is a byte and cannot go below 0, so only the upper bound needs a check.
			if (this.successProbability > 100)
				integrityErrors.Add("The 'SuccessProbability' must not exceed 100%.");
			// The value is an int, so both bounds are checked; the BackPayInPercent setter accepts
			// any value.
			if (this.backPayInPercent < 0 || this.backPayInPercent > 100)
				integrityErrors.Add("The 'BackPayInPercent' must lie between 0 and 100%.");
			return integrityErrors.Count == 0;
		}

		/// <summary>
		/// The account manager, the creator and the administrators may change an opportunity.
		/// </summary>
		public bool CanUpDate()
		{
			int userId = Context.LoggedUserId;
			// Compares against the ids as they are held in memory, so a changed AccountManagerId
			// takes effect before it is stored.
			return userId == this.accountManagerId || userId == this.creatorId || PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins);
		}

		public bool CanDelete()
		{
			// Deleting follows the same rule as changing.
			return CanUpDate();
		}

		public int PrimaryKey { get { return primaryKey; } }
		public string PrimaryId { get { return primaryKey.ToString(); } }
		public int ExternalType { get { return (int)Ixleria.Core.ExternalTypes.BusinessOpportunity; } }
		public int BackPayInPercent { get { return backPayInPercent; } set { backPayInPercent = value; } }
		/// <summary>
		/// Decimal arithmetic with no rounding: receipts 10000 at 15% give 1500, and receipts 999
		/// at 7% give 69.93.
		/// </summary>
		public decimal BackPay { get { return expectedReceipts * backPayInPercent / 100; } }
		/// <summary>
		/// Receipts 10000 with costs 4000 give 6000, and with costs 0 or -1 they give 10000.
		/// Receipts 3000 with costs 4000 give -1000.
		/// </summary>
		public decimal Store { get { return expectedReceipts - (expectedCosts > 0 ? expectedCosts : 0); } }
		public Guid ExternalId { get { return externalId; } }
		public string Name { get { return name; } set { name = value; } }
		public string Description { get { return description; } set { description = value; } }
		public Guid CustomerId { get { return customerId; } set { customerId = value; } }
		public string CustomerName { get { return customerName; } }
		public int CustomerType { get { return customerType; } }
		/// <summary>
		/// The cast compares references, so a null argument is stored as NullableGuid.Null and the
		/// getter never returns null.
		/// </summary>
		public NullableGuid ContactPersonId { get { return contactPersonId; } set { contactPersonId = (object)value == null ? NullableGuid.Null : value; } }
		public string ContactPersonName { get { return contactPersonName; } }
		public int GoalId { get { return goalId; } set { goalId = value; } }
		public IBusinessGoal Goal { get { return goalId == -1 ? null : BusinessGoals.GetItemByPrimaryKey(goalId); } }
		public int PhaseId { get { return phaseId; } set { phaseId = value; } }
		/// <summary>
		/// Existence is tested first, so an unknown or unset phase gives null instead of calling
		/// GetItemByPrimaryKey.
		/// </summary>
		public IBusinessOpportunityPhase Phase { get { return BusinessOpportunityPhases.ItemWithPrimaryKeyExists(phaseId) ? BusinessOpportunityPhases.GetItemByPrimaryKey(phaseId) : null; } }
		public decimal ExpectedReceipts { get { return expectedReceipts; } set { expectedReceipts = value; } }
		public decimal ExpectedCosts { get { return expectedCosts; } set { expectedCosts = value; } }
		public DateTime ExpectedContractDate { get { return expectedContractDate; } set { expectedContractDate = value; } }
		/// <summary>
		/// The receipts above the costs are counted at the contract date.
		/// </summary>
		public DateTime ExpectedStoreDateInStatistic { get { return expectedContractDate; } }
		/// <summary>
		/// The costs part is counted at the launch (the contract date when no launch is expected).
		/// </summary>
		public DateTime ExpectedBackPayDateInStatistic { get { return expectedLaunchDate.IsNull ? expectedContractDate : expectedLaunchDate.GetDateTime; } }
		/// <summary>
		/// The cast compares references, so a null argument is stored as NullableDateTime.Null and
		/// the getter never returns null.
		/// </summary>
		public NullableDateTime ExpectedLaunchDate { get { return expectedLaunchDate; } set { expectedLaunchDate = (object)value == null ? NullableDateTime.Null : value; } }
		public byte SuccessProbability { get { return successProbability; } set { successProbability = value; } }
		public int Quality { get { return quality; } set { quality = value; } }
		public string QualityName { get { return qualityName; } }
		public DateTime CreatedDate { get { return createdDate; } }
		public int CreatorId { get { return creatorId; } }
		public string CreatorName { get { return creatorName; } }
		public NullableDateTime LastModificationDate { get { return lastModificationDate; } }
		public int ModifiedById { get { return modifiedById; } set { modifiedById = value; } }
		public string ModifiedByName { get { return modifiedByName; } }
		public int AccountManagerId { get { return accountManagerId; } set { accountManagerId = value; } }
		public string AccountManagerName { get { return accountManagerName; } }
		public int ProductId { get { return productId; } set { productId = value; } }
		public IProduct Product { get { return productId == -1 ? null : Products.GetItemByPrimaryKey(productId); } }
		public int AreaId { get { return areaId; } set { areaId = value; } }
		public IBusinessArea Area { get { return areaId == -1 ? null : BusinessAreas.GetItemByPrimaryKey(areaId); } }
		public int SourceId { get { return sourceId; } set { sourceId = value; } }
		public IBusinessSource Source { get { return sourceId == -1 ? null : BusinessSources.GetItemByPrimaryKey(sourceId); } }
		public int CancelationReasonId { get { return cancelationReasonId; } set { cancelationReasonId = value; } }
		public string CancelationMainReasonText { get { return cancelationMainReasonText; } set { cancelationMainReasonText = value; } }
		public string CancelationReasonText { get { return cancelationReasonText; } set { cancelationReasonText = value; } }
		public NullableDateTime LastBOActivityDate { get { return lastBOActivityDate; } }
	}
}
