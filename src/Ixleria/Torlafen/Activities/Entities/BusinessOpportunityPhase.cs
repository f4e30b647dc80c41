using System;
using System.Collections;
using System.Data;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// One step of the opportunities' pipeline (a row of ACT_BusinessOpportunityPhase).
	/// </summary>
	[Serializable]
	public class BusinessOpportunityPhase : IBusinessOpportunityPhase
	{
		/// <summary>
		/// State of an opportunity in the phase; 2 is the successful end (the code's SQL asks for
		/// State = 2).
		/// </summary>
		public enum States
		{
			Reserved = 0,
			Open = 1,
			Won = 2,
			Loosed = 3,
			Realized = Won,
			Cancelled = Loosed
		}

		private int primaryKey = -1;
		private string name, highlightColor;
		private short averageDuration, maximumDuration, phaseOrder;
		private States state;
		private double quotaFactor;
		private byte successProbability;
		private bool isActive = true;

		public BusinessOpportunityPhase(DataRow data)
		{
			this.primaryKey = Convert.ToInt32(data["id_BusinessOpportunityPhase"]);
			this.name = DbToBusinessTypesConverter.GetNullableString(data, "Name");
			this.phaseOrder = Convert.ToInt16(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "PhaseOrder", 0));
			this.averageDuration = Convert.ToInt16(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "AverageDuration", -1));
			this.maximumDuration = Convert.ToInt16(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "MaximumDuration", -1));
			this.state = (States)Convert.ToInt32(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "State", (int)States.Open));
			this.quotaFactor = Convert.ToDouble(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "QuotaFactor", 0));
			this.successProbability = Convert.ToByte(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "SuccessProbability", 0));
			this.isActive = Convert.ToBoolean(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsActive", true));
			this.highlightColor = DbToBusinessTypesConverter.GetNullableString(data, "HighlightColor");
		}

		public bool NormalizeAndCheckIntegrity(out ArrayList integrityErrors)
		{
			integrityErrors = new ArrayList();
			this.name = StringNormalizer.NormalizeEmptyString(this.name);
			if (this.name == null)
				integrityErrors.Add("The 'Name' property must be filled.");
			if (this.successProbability > 100)
				integrityErrors.Add("The 'SuccessProbability' must not exceed 100%.");
			return integrityErrors.Count == 0;
		}

		public bool CanUpDate()
		{
			return PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins);
		}

		public bool CanDelete()
		{
			return CanUpDate();
		}

		public int PrimaryKey { get { return primaryKey; } set { primaryKey = value; } }
		public string Name { get { return name; } set { name = value; } }
		/// <summary>The name (what a listing of opportunities shows in its phase column).</summary>
		public override string ToString() { return name; }
		public short AverageDuration { get { return averageDuration; } set { averageDuration = value; } }
		public States State { get { return state; } set { state = value; } }
		public double QuotaFactor { get { return quotaFactor; } set { quotaFactor = value; } }
		public byte SuccessProbability { get { return successProbability; } set { successProbability = value; } }
		public short MaximumDuration { get { return maximumDuration; } set { maximumDuration = value; } }
		public string HighlightColor { get { return highlightColor; } set { highlightColor = value; } }
		public short PhaseOrder { get { return phaseOrder; } set { phaseOrder = value; } }
		public bool IsActive { get { return isActive; } set { isActive = value; } }

		/// <summary>
		/// Days an opportunity still needs from this phase to the end of the pipeline: the average
		/// durations of the active open phases from this one on.
		/// </summary>
		public int DaysToEnd
		{
			get
			{
				int days = 0;
				foreach (IBusinessOpportunityPhase phase in BusinessOpportunityPhases.ListAllItems())
					if (phase.IsActive && phase.PhaseOrder >= this.phaseOrder && phase.State != States.Won && phase.State != States.Loosed && phase.AverageDuration > 0)
						days += phase.AverageDuration;
				return days;
			}
		}

		/// <summary>
		/// The share of the expected value reached through the phases from this one on: the product
		/// of their quota factors.
		/// </summary>
		public double TotalQuotaFactor
		{
			get
			{
				double factor = 1;
				foreach (IBusinessOpportunityPhase phase in BusinessOpportunityPhases.ListAllItems())
					if (phase.IsActive && phase.PhaseOrder >= this.phaseOrder && phase.State != States.Won && phase.State != States.Loosed)
						factor *= phase.QuotaFactor;
				return factor;
			}
		}

		public DateTime EndDateFromNow
		{
			get { return DateTime.Today.AddDays(DaysToEnd); }
		}
	}

	/// <summary>
	/// The phases held in memory, in the order of the pipeline.
	/// </summary>
	public class BusinessOpportunityPhases
	{
		private class Cache : ItemsCache
		{
			public override Hashtable LoadItems()
			{
				Hashtable items = new Hashtable();
				foreach (DataRow row in BusinessOpportunityPhaseDataServices.GetAllBusinessOpportunityPhases().Rows)
				{
					BusinessOpportunityPhase item = new BusinessOpportunityPhase(row);
					items[item.PrimaryKey] = item;
				}
				return items;
			}

			public override SortedList SortItems(Hashtable dataToSort)
			{
				SortedList sorted = new SortedList();
				foreach (BusinessOpportunityPhase item in dataToSort.Values)
					sorted[item.PhaseOrder.ToString("00000") + "\t" + item.PrimaryKey.ToString("0000000000")] = item;
				return sorted;
			}
		}

		private static Cache cache = new Cache();

		public static IBusinessOpportunityPhase GetItemByPrimaryKey(int primaryKey)
		{
			return (IBusinessOpportunityPhase)cache.GetItemByPrimaryKey(primaryKey);
		}

		public static bool ItemWithPrimaryKeyExists(int primaryKey)
		{
			return cache.ItemWithPrimaryKeyExists(primaryKey);
		}

		public static IBusinessOpportunityPhase[] ListAllItems()
		{
			object[] items = cache.ListAllItems();
			IBusinessOpportunityPhase[] result = new IBusinessOpportunityPhase[items.Length];
			items.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Reads the phases again from the database (the data layer's copy as well).
		/// </summary>
		public static void ReLoad()
		{
			BusinessOpportunityPhaseDataServices.GetAllBusinessOpportunityPhasesCache = null;
			cache.ReLoad();
		}
	}
}
