using System;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// Criteria of the activity search (the parameters of proc_ACT_GetActivitiesByFilter); a null
	/// criterion is not set.
	/// </summary>
	[Serializable]
	public class ActivityFilter
	{
		/// <summary>
		/// Every criterion starts as the Null value of its wrapper, so an unset criterion is never
		/// a null reference.
		/// </summary>
		private NullableGuid idContact = NullableGuid.Null, idPerson = NullableGuid.Null, idFirmPerson = NullableGuid.Null;
		private NullableInt activityKind = NullableInt.Null, idActivityType = NullableInt.Null, idOwner = NullableInt.Null,
			completedFrom = NullableInt.Null, completedTo = NullableInt.Null, priority = NullableInt.Null, idResource = NullableInt.Null;
		private NullableDateTime processFrom = NullableDateTime.Null, processTo = NullableDateTime.Null, deadlineFrom = NullableDateTime.Null,
			deadlineTo = NullableDateTime.Null, createdDateFrom = NullableDateTime.Null, createdDateTo = NullableDateTime.Null;

		/// <summary>
		/// The string criteria are plain fields, and null means not set.
		/// </summary>
		public string Text;
		public bool SearchInNote;
		public string Location;
		public string TrainingInternalNumber;

		/// <summary>
		/// The cast compares references, so a null argument is stored as the wrapper's Null value.
		/// Every setter below follows the same pattern, and the getters never return null.
		/// </summary>
		public NullableGuid IdContact { get { return idContact; } set { idContact = (object)value == null ? NullableGuid.Null : value; } }
		public NullableGuid IdPerson { get { return idPerson; } set { idPerson = (object)value == null ? NullableGuid.Null : value; } }
		public NullableGuid IdFirmPerson { get { return idFirmPerson; } set { idFirmPerson = (object)value == null ? NullableGuid.Null : value; } }
		public NullableInt ActivityKind { get { return activityKind; } set { activityKind = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdActivityType { get { return idActivityType; } set { idActivityType = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdOwner { get { return idOwner; } set { idOwner = (object)value == null ? NullableInt.Null : value; } }
		/// <summary>
		/// Bounds are held as NullableInt, and either end of the range may stay unset.
		/// </summary>
		public NullableInt CompletedFrom { get { return completedFrom; } set { completedFrom = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt CompletedTo { get { return completedTo; } set { completedTo = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt Priority { get { return priority; } set { priority = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdResource { get { return idResource; } set { idResource = (object)value == null ? NullableInt.Null : value; } }
		/// <summary>
		/// Each date criterion comes as a From/To pair, and each end is set on its own.
		/// </summary>
		public NullableDateTime ProcessFrom { get { return processFrom; } set { processFrom = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime ProcessTo { get { return processTo; } set { processTo = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime DeadlineFrom { get { return deadlineFrom; } set { deadlineFrom = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime DeadlineTo { get { return deadlineTo; } set { deadlineTo = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime CreatedDateFrom { get { return createdDateFrom; } set { createdDateFrom = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime CreatedDateTo { get { return createdDateTo; } set { createdDateTo = (object)value == null ? NullableDateTime.Null : value; } }
	}

	/// <summary>
	/// Criteria of the opportunity search (the parameters of
	/// proc_ACT_GetBusinessOpportunitiesByFilter); a null criterion is not set.
	/// </summary>
	[Serializable]
	public class BusinessOpportunityFilter
	{
		private NullableGuid idCustomer = NullableGuid.Null;
		private NullableInt idAccountManger = NullableInt.Null, idProduct = NullableInt.Null, idPhase = NullableInt.Null, idArea = NullableInt.Null,
			idSource = NullableInt.Null, idQuality = NullableInt.Null, successProbabilityFrom = NullableInt.Null, successProbabilityTo = NullableInt.Null,
			idBusinessGoal = NullableInt.Null;
		/// <summary>
		/// The decimal bounds use the NullableDecimal of the contacts library, named in full at
		/// each use.
		/// </summary>
		private Ixleria.Torlafen.Contacts.Support.NullableDecimal expectedReceiptsFrom = Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null, expectedReceiptsTo = Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null, expectedCostsFrom = Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null,
			expectedCostsTo = Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null, expectedPayoutFrom = Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null, expectedPayoutTo = Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null;
		private NullableDateTime expectedLaunchDateFrom = NullableDateTime.Null, expectedLaunchDateTo = NullableDateTime.Null,
			expectedContractDateFrom = NullableDateTime.Null, expectedContractDateTo = NullableDateTime.Null,
			createdDateFrom = NullableDateTime.Null, createdDateTo = NullableDateTime.Null;

		/// <summary>
		/// Null means not set.
		/// </summary>
		public string Name;
		public bool SearchInDescription;

		public NullableGuid IdCustomer { get { return idCustomer; } set { idCustomer = (object)value == null ? NullableGuid.Null : value; } }
		public NullableInt IdAccountManger { get { return idAccountManger; } set { idAccountManger = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdProduct { get { return idProduct; } set { idProduct = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdPhase { get { return idPhase; } set { idPhase = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdArea { get { return idArea; } set { idArea = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdSource { get { return idSource; } set { idSource = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdQuality { get { return idQuality; } set { idQuality = (object)value == null ? NullableInt.Null : value; } }
		/// <summary>
		/// Held as NullableInt, while the opportunity itself holds the probability as a byte.
		/// </summary>
		public NullableInt SuccessProbabilityFrom { get { return successProbabilityFrom; } set { successProbabilityFrom = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt SuccessProbabilityTo { get { return successProbabilityTo; } set { successProbabilityTo = (object)value == null ? NullableInt.Null : value; } }
		public NullableInt IdBusinessGoal { get { return idBusinessGoal; } set { idBusinessGoal = (object)value == null ? NullableInt.Null : value; } }
		public Ixleria.Torlafen.Contacts.Support.NullableDecimal ExpectedReceiptsFrom { get { return expectedReceiptsFrom; } set { expectedReceiptsFrom = (object)value == null ? Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null : value; } }
		public Ixleria.Torlafen.Contacts.Support.NullableDecimal ExpectedReceiptsTo { get { return expectedReceiptsTo; } set { expectedReceiptsTo = (object)value == null ? Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null : value; } }
		public Ixleria.Torlafen.Contacts.Support.NullableDecimal ExpectedCostsFrom { get { return expectedCostsFrom; } set { expectedCostsFrom = (object)value == null ? Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null : value; } }
		public Ixleria.Torlafen.Contacts.Support.NullableDecimal ExpectedCostsTo { get { return expectedCostsTo; } set { expectedCostsTo = (object)value == null ? Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null : value; } }
		public Ixleria.Torlafen.Contacts.Support.NullableDecimal ExpectedPayoutFrom { get { return expectedPayoutFrom; } set { expectedPayoutFrom = (object)value == null ? Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null : value; } }
		public Ixleria.Torlafen.Contacts.Support.NullableDecimal ExpectedPayoutTo { get { return expectedPayoutTo; } set { expectedPayoutTo = (object)value == null ? Ixleria.Torlafen.Contacts.Support.NullableDecimal.Null : value; } }
		public NullableDateTime ExpectedLaunchDateFrom { get { return expectedLaunchDateFrom; } set { expectedLaunchDateFrom = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime ExpectedLaunchDateTo { get { return expectedLaunchDateTo; } set { expectedLaunchDateTo = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime ExpectedContractDateFrom { get { return expectedContractDateFrom; } set { expectedContractDateFrom = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime ExpectedContractDateTo { get { return expectedContractDateTo; } set { expectedContractDateTo = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime CreatedDateFrom { get { return createdDateFrom; } set { createdDateFrom = (object)value == null ? NullableDateTime.Null : value; } }
		public NullableDateTime CreatedDateTo { get { return createdDateTo; } set { createdDateTo = (object)value == null ? NullableDateTime.Null : value; } }
	}

	/// <summary>
	/// A promotional event (a row of the promo event procedures).
	/// </summary>
	[Serializable]
	public class PromoEvent
	{
		/// <summary>
		/// The value of an unset number.
		/// </summary>
		public const int NullInt = int.MinValue;

		/// <summary>
		/// The value of an unset date.
		/// </summary>
		public static readonly DateTime NullDateTime = DateTime.MinValue;

		/// <summary>
		/// -1 marks an event that has not been stored.
		/// </summary>
		public int PrimaryKey = -1;
		public int Id_PromoEventType;
		public string Name;
		/// <summary>
		/// Budget starts at 0, not NullInt, so an unset budget reads as 0.
		/// </summary>
		public int Budget;
		/// <summary>
		/// Only Participants starts as NullInt; the other numbers start at 0.
		/// </summary>
		public int Participants = NullInt;
		public string Rating;
		/// <summary>
		/// An unassigned DateTime equals DateTime.MinValue, so both dates read as NullDateTime
		/// until they are set.
		/// </summary>
		public DateTime StartDate;
		public DateTime FinishDate;
		public int IdResponsibleUser;
		public int IdBudgetOwner;
		public string ProductIdList;
		public Guid Id_Country;
		public string City;
	}
}
