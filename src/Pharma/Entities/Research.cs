using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A research project (study): its owner, budget and state (ResearchState); the representatives
	/// work in its sections, the units are the paid items of a patient.
	/// </summary>
	public class Research
	{
		/// <summary>
		/// Marks a key that is not set.
		/// </summary>
		public static int NullInt = -1;

		private int primaryKey = NullInt;
		private string name = string.Empty;
		private string owner = string.Empty;
		private decimal budget;
		private int state = (int)ResearchState.Plan;

		public Research()
		{
		}

		public Research(DataRow row)
		{
			primaryKey = Convert.ToInt32(row["id_Research"]);
			name = Convert.ToString(row["Name"]);
			owner = Convert.ToString(row["Owner"]);
			budget = Convert.ToDecimal(row["Budget"]);
			state = Convert.ToInt32(row["State"]);
		}

		public int PrimaryKey { get { return primaryKey; } set { primaryKey = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string Owner { get { return owner; } set { owner = value; } }
		public decimal Budget { get { return budget; } set { budget = value; } }
		public int State { get { return state; } }
	}

	/// <summary>
	/// A contract form of the researches: its name and text.
	/// </summary>
	public class ResearchContract
	{
		private int primaryKey = Research.NullInt;
		private string contractName = string.Empty;
		private string content = string.Empty;

		public ResearchContract()
		{
		}

		public ResearchContract(DataRow row)
		{
			primaryKey = Convert.ToInt32(row["id_ResearchContract"]);
			contractName = Convert.ToString(row["ContractName"]);
			content = Convert.ToString(row["Content"]);
		}

		public int PrimaryKey { get { return primaryKey; } set { primaryKey = value; } }
		public string ContractName { get { return contractName; } set { contractName = value; } }
		public string Content { get { return content; } set { content = value; } }
	}

	/// <summary>
	/// The part of a research one representative runs, with its budget and state
	/// (ResearchSectionState).
	/// </summary>
	public class ResearchSection
	{
		private int primaryKey = Research.NullInt;
		private int id_Research = Research.NullInt;
		private int id_Representant = Research.NullInt;
		private string representant = string.Empty;
		private decimal budget;
		private int state = (int)ResearchSectionState.Running;

		public ResearchSection()
		{
		}

		public ResearchSection(DataRow row)
		{
			primaryKey = Convert.ToInt32(row["id_ResearchSection"]);
			id_Research = Convert.ToInt32(row["id_Research"]);
			id_Representant = Convert.ToInt32(row["id_Representant"]);
			representant = Convert.ToString(row["Representant"]);
			budget = Convert.ToDecimal(row["Budget"]);
			state = Convert.ToInt32(row["State"]);
		}

		public int PrimaryKey { get { return primaryKey; } }
		public int Id_Research { get { return id_Research; } set { id_Research = value; } }
		public int Id_Representant { get { return id_Representant; } set { id_Representant = value; } }
		public string Representant { get { return representant; } }
		public decimal Budget { get { return budget; } set { budget = value; } }
		public int State { get { return state; } }
	}

	/// <summary>
	/// A doctor (contact) taking part in a research section, and the state of his study
	/// (ResearchDoctorState).
	/// </summary>
	public class ResearchDoctor
	{
		private int primaryKey = Research.NullInt;
		private int id_ResearchSection = Research.NullInt;
		private Guid id_Contact = Guid.Empty;
		private string doctor = string.Empty;
		private int state = (int)ResearchDoctorState.Running;

		public ResearchDoctor()
		{
		}

		public ResearchDoctor(DataRow row)
		{
			primaryKey = Convert.ToInt32(row["id_ResearchDoctor"]);
			id_ResearchSection = Convert.ToInt32(row["id_ResearchSection"]);
			id_Contact = (Guid)row["id_Contact"];
			doctor = Convert.ToString(row["Doctor"]);
			state = Convert.ToInt32(row["State"]);
		}

		public int PrimaryKey { get { return primaryKey; } }
		public int Id_ResearchSection { get { return id_ResearchSection; } set { id_ResearchSection = value; } }
		public Guid Id_Contact { get { return id_Contact; } set { id_Contact = value; } }
		public string Doctor { get { return doctor; } }
		public int State { get { return state; } }
	}

	/// <summary>
	/// A patient of a research doctor and the research units done with him.
	/// </summary>
	public class ResearchPatient
	{
		private int primaryKey = Research.NullInt;
		private int id_ResearchDoctor = Research.NullInt;
		private string name = string.Empty;
		private int[] patientUnitsIds = new int[0];

		public ResearchPatient()
		{
		}

		/// <summary>
		/// The row's UnitIds column lists the unit keys, separated by commas.
		/// </summary>
		public ResearchPatient(DataRow row)
		{
			primaryKey = Convert.ToInt32(row["id_ResearchPatient"]);
			id_ResearchDoctor = Convert.ToInt32(row["id_ResearchDoctor"]);
			name = Convert.ToString(row["Name"]);
			string ids = Convert.ToString(row["UnitIds"]);
			string[] parts = ids.Length > 0 ? ids.Split(',') : new string[0];
			patientUnitsIds = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				patientUnitsIds[i] = int.Parse(parts[i]);
		}

		public int PrimaryKey { get { return primaryKey; } }
		public int Id_ResearchDoctor { get { return id_ResearchDoctor; } set { id_ResearchDoctor = value; } }
		public string Name { get { return name; } set { name = value; } }
		public int[] PatientUnitsIds { get { return patientUnitsIds; } set { patientUnitsIds = value; } }
	}

	/// <summary>
	/// A paid item of a research (an examination, a questionnaire ...) and its amount.
	/// </summary>
	public class ResearchUnit
	{
		private int primaryKey = Research.NullInt;
		private int id_Research = Research.NullInt;
		private string name = string.Empty;
		private decimal amount;

		public ResearchUnit()
		{
		}

		public ResearchUnit(DataRow row)
		{
			primaryKey = GetPrimaryKeyFromRow(row);
			id_Research = Convert.ToInt32(row["id_Research"]);
			name = Convert.ToString(row["Name"]);
			amount = Convert.ToDecimal(row["Amount"]);
		}

		public static int GetPrimaryKeyFromRow(DataRow row)
		{
			return Convert.ToInt32(row["id_ResearchUnit"]);
		}

		public int PrimaryKey { get { return primaryKey; } }
		public int Id_Research { get { return id_Research; } set { id_Research = value; } }
		public string Name { get { return name; } set { name = value; } }
		public decimal Amount { get { return amount; } set { amount = value; } }
	}
}
