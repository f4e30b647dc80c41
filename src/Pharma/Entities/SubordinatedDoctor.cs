using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A doctor working at a superior workplace (hospital) and his working hours there (row of
	/// proc_CON_PHARMA_GetSuperiorHQForPerson / proc_CON_PHARMA_GetLabourForPerson).
	/// </summary>
	public class SubordinatedDoctor
	{
		private Guid id_Person;
		private Guid id_HQ;
		private string superiorHQ;
		private LabourHours labourHours;

		public SubordinatedDoctor(DataRow row)
		{
			id_Person = (Guid)row["id_Person"];
			id_HQ = row["id_HQ"] == DBNull.Value ? Guid.Empty : (Guid)row["id_HQ"];
			superiorHQ = Convert.ToString(row["SuperiorHQ"]);
			labourHours = new LabourHours(row);
		}

		public Guid Id_Person { get { return id_Person; } }
		public Guid Id_HQ { get { return id_HQ; } }
		public string SuperiorHQ { get { return superiorHQ; } }
		public LabourHours LabourHours { get { return labourHours; } }
	}
}
