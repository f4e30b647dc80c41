using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A representative's quarterly plans per doctor specialization. The procedure adds marker
	/// rows (no specialization, sums, available and free amounts) under the ids and captions below.
	/// </summary>
	public class TargetingQuarter
	{
		/// <summary>
		/// Marker rows use negative ids, each paired with a caption. PCT and Keppra rows of the
		/// same kind share one caption, so tell them apart by id.
		/// </summary>
		public static int NullRowId = -1;
		public static string NullRowDesc = "-";
		public static int PCT_SumRowId = -2;
		public static int Kep_SumRowId = -3;
		public static string SumRowDesc = "Suma";
		public static int PCT_AvailRowId = -4;
		public static int Kep_AvailRowId = -5;
		public static string AvailRowDesc = "K dispozici";
		public static int PCT_FreeRowId = -6;
		public static int Kep_FreeRowId = -7;
		public static string FreeRowDesc = "Volné";
		/// <summary>
		/// Prefixes for the PCT and Keppra plan captions.
		/// </summary>
		public static string PCTPlanPrefix = "PCT";
		public static string KeppraPlanPrefix = "Keppra";

		public int Id_Representant;
		public int Year;
		private int id_Specialization;
		private string specialization;
		/// <summary>
		/// Index 0 is quarter 1. The constructor fills all four from PlanQuarter1 to PlanQuarter4,
		/// and DBNull reads as 0.
		/// </summary>
		public int[] PlanQuarter = new int[4];

		public int Id_Specialization { get { return id_Specialization; } }
		public string Specialization { get { return specialization; } }

		public TargetingQuarter(DataRow row, int id_Representant, int year)
		{
			Id_Representant = id_Representant;
			Year = year;
			// id_Specialization must not be DBNull. A DBNull Specialization becomes an empty
			// string.
			id_Specialization = Convert.ToInt32(row["id_Specialization"]);
			specialization = Convert.ToString(row["Specialization"]);
			for (int i = 0; i < 4; i++)
				PlanQuarter[i] = row["PlanQuarter" + (i + 1)] == DBNull.Value ? 0 : Convert.ToInt32(row["PlanQuarter" + (i + 1)]);
		}

		public static TargetingQuarter[] DataToInstances(DataTable table, int id_Representant, int year)
		{
			TargetingQuarter[] result = new TargetingQuarter[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new TargetingQuarter(table.Rows[i], id_Representant, year);
			return result;
		}
	}
}
