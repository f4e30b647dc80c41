using System;
using System.Data;

namespace Omega.Entities
{
	/// <summary>
	/// A business partner (firm) as Omega holds it; missing values read as empty text.
	/// </summary>
	public class OmegaPartner
	{
		public int ID;
		public string Phone, Fax, EMail, Http;
		public string PartnerFirmaMeno, PartnerFirmaStredisko, PartnerICO, PartnerDIC, PartnerDICX;
		public string PartnerUlica, PartnerMesto, PartnerPSC, PartnerStat;
		public string Poznamka, KontaktneOsoby;

		public OmegaPartner(DataRow row)
		{
			// Only ID must be non-null. The other columns go through ToString, so DBNull becomes
			// empty text.
			ID = (int)row["ID"];
			Phone = row["Phone"].ToString();
			Fax = row["Fax"].ToString();
			EMail = row["EMail"].ToString();
			Http = row["Http"].ToString();
			PartnerFirmaMeno = row["PartnerFirmaMeno"].ToString();
			PartnerFirmaStredisko = row["PartnerFirmaStredisko"].ToString();
			PartnerICO = row["PartnerICO"].ToString();
			PartnerDIC = row["PartnerDIC"].ToString();
			PartnerDICX = row["PartnerDICX"].ToString();
			PartnerUlica = row["PartnerUlica"].ToString();
			PartnerMesto = row["PartnerMesto"].ToString();
			PartnerPSC = row["PartnerPSC"].ToString();
			PartnerStat = row["PartnerStat"].ToString();
			Poznamka = row["Poznamka"].ToString();
			KontaktneOsoby = row["KontaktneOsoby"].ToString();
		}
	}
}
