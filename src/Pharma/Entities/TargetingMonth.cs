using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A representative's monthly visit plans for one doctor: PCT (potential) and the high
	/// product ("Keppra"). The first month of a quarter carries that quarter's targets; the row with
	/// Month 100 (SumRowDesc) holds the year's totals.
	/// </summary>
	public class TargetingMonth
	{
		/// <summary>
		/// Caption of the year-total row, whose Month is 100 rather than 1 to 12.
		/// </summary>
		public static string SumRowDesc = "Suma";

		private int id_Representant;
		private int year;
		private Guid id_Doctor;
		private int month;
		private string monthDesc;
		private int monthPlanPCT;
		private int monthPlanKeppra;
		private int quarterSumPCT;
		private int quarterSumKeppra;

		public TargetingMonth(DataRow row, int id_Representant, int year, Guid id_Doctor)
		{
			this.id_Representant = id_Representant;
			this.year = year;
			this.id_Doctor = id_Doctor;
			month = Convert.ToInt32(row["Month"]);
			monthDesc = Convert.ToString(row["MonthDesc"]);
			// DBNull plans and sums read as 0, so an unplanned month and a zero plan look the
			// same. Month itself must not be DBNull.
			monthPlanPCT = ToInt(row["MonthPlanPCT"]);
			monthPlanKeppra = ToInt(row["MonthPlanKeppra"]);
			quarterSumPCT = ToInt(row["QuarterSumPCT"]);
			quarterSumKeppra = ToInt(row["QuarterSumKeppra"]);
		}

		private static int ToInt(object value)
		{
			return value == DBNull.Value ? 0 : Convert.ToInt32(value);
		}

		public static TargetingMonth[] DataToInstances(DataTable table, int id_Representant, int year, Guid id_Doctor)
		{
			TargetingMonth[] result = new TargetingMonth[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new TargetingMonth(table.Rows[i], id_Representant, year, id_Doctor);
			return result;
		}

		/// <summary>
		/// Grid key "doctor id|month".
		/// </summary>
		public string PK
		{
			// Guid.ToString() never contains '|', so splitting at '|' in the two methods below
			// gives both parts back.
			get { return id_Doctor.ToString() + "|" + month; }
		}

		/// <summary>
		/// A key without '|' throws IndexOutOfRangeException; a first part that is not a Guid
		/// throws FormatException.
		/// </summary>
		public static Guid GetIdDoctorFromPK(string pk)
		{
			return new Guid(pk.Split('|')[0]);
		}

		public static int GetMonthFromPK(string pk)
		{
			// A non-numeric month part throws FormatException.
			return int.Parse(pk.Split('|')[1]);
		}

		public bool MonthContainsQuarterSum()
		{
			// True only for 1, 4, 7 and 10, the months that carry a quarter's sums. The year row
			// (100) and anything outside 1 to 12 give false.
			return month >= 1 && month <= 12 && (month - 1) % 3 == 0;
		}

		public int Id_Representant { get { return id_Representant; } }
		public int Year { get { return year; } }
		public int Month { get { return month; } }
		public string MonthDesc { get { return monthDesc; } }
		public int MonthPlanPCT { get { return monthPlanPCT; } }
		public int MonthPlanKeppra { get { return monthPlanKeppra; } }
		public int QuarterSumPCT { get { return quarterSumPCT; } }
		public int QuarterSumKeppra { get { return quarterSumKeppra; } }
	}
}
