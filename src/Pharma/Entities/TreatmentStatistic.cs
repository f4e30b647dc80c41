using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// Number of a doctor's patients treated with one drug (row of the treatment-statistic
	/// procedures).
	/// </summary>
	public class TreatmentStatistic
	{
		private Guid id_TreatmentStatistic;
		private Guid id_Doctor;
		private int id_Drug;
		private string drug;
		private int patientCount;
		private string submitter;

		public TreatmentStatistic(DataRow row)
		{
			// The direct casts need uniqueidentifier values; DBNull there throws
			// InvalidCastException. A DBNull count also throws, while Drug and Submitter become
			// empty strings.
			id_TreatmentStatistic = (Guid)row["id_TreatmentStatistic"];
			id_Doctor = (Guid)row["id_Doctor"];
			id_Drug = Convert.ToInt32(row["id_Drug"]);
			drug = Convert.ToString(row["Drug"]);
			patientCount = Convert.ToInt32(row["PatientCount"]);
			submitter = Convert.ToString(row["Submitter"]);
		}

		public Guid Id_TreatmentStatistic { get { return id_TreatmentStatistic; } }
		public Guid Id_Doctor { get { return id_Doctor; } }
		public int Id_Drug { get { return id_Drug; } }
		public string Drug { get { return drug; } }
		public int PatientCount { get { return patientCount; } }
		public string Submitter { get { return submitter; } }
	}
}
