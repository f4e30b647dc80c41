using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A doctor's specialization (row of proc_PHARMA_GetDoctorSpecializations); IsMain marks the
	/// main one.
	/// </summary>
	public class Specialization
	{
		public int Id_Specialization;
		public string Name;
		public bool IsMain;

		/// <summary>
		/// Convert.ToInt32 and Convert.ToBoolean throw on DBNull, so id_Specialization and IsMain
		/// must be set; a DBNull Name becomes an empty string.
		/// </summary>
		public Specialization(DataRow row)
		{
			Id_Specialization = Convert.ToInt32(row["id_Specialization"]);
			Name = Convert.ToString(row["Name"]);
			IsMain = Convert.ToBoolean(row["IsMain"]);
		}

		/// <summary>
		/// One instance per row, in row order; an empty table gives an empty array.
		/// </summary>
		public static Specialization[] DataToInstances(DataTable table)
		{
			Specialization[] result = new Specialization[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new Specialization(table.Rows[i]);
			return result;
		}
	}
}
