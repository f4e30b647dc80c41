using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A representative's yearly plan for one potential (doctor, clinic or hospital key) of a
	/// potential type (Contacts.PotentialType).
	/// </summary>
	public class TargetingYear
	{
		private string id_Potential;
		private string potential;
		private int plan;

		public TargetingYear(DataRow row)
		{
			id_Potential = Convert.ToString(row["id_Potential"]);
			potential = Convert.ToString(row["Potential"]);
			plan = row["Plan"] == DBNull.Value ? 0 : Convert.ToInt32(row["Plan"]);
		}

		public string Id_Potential { get { return id_Potential; } }
		public string Potential { get { return potential; } }
		public int Plan { get { return plan; } }

		public static TargetingYear[] DataToInstances(DataTable table)
		{
			TargetingYear[] result = new TargetingYear[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new TargetingYear(table.Rows[i]);
			return result;
		}
	}

	/// <summary>
	/// The yearly plans with the procedure's marker rows (no potential, sum) and the keys of
	/// representative, year and potential type.
	/// </summary>
	public class TargetingYearExtended : TargetingYear
	{
		public static string NullRowId = "-1";
		public static string NullRowDesc = "-";
		public static string SumRowId = "-2";
		public static string SumRowDesc = "Suma";

		public int Id_Representant;
		public int Year;
		public int PotentialType;

		public TargetingYearExtended(DataRow row, int id_Representant, int year, int potentialType) : base(row)
		{
			Id_Representant = id_Representant;
			Year = year;
			PotentialType = potentialType;
		}

		public static TargetingYearExtended[] DataToInstances(DataTable table, int id_Representant, int year, int potentialType)
		{
			TargetingYearExtended[] result = new TargetingYearExtended[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new TargetingYearExtended(table.Rows[i], id_Representant, year, potentialType);
			return result;
		}
	}
}
