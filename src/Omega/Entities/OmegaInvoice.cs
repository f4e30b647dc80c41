using System;
using System.Data;

namespace Omega.Entities
{
	/// <summary>
	/// An issued invoice (faktúra) as Omega holds it: the partner, the document number, the dates,
	/// the sum and the part of it paid.
	/// </summary>
	public class OmegaInvoice
	{
		public int ID;
		public int PartnerID;
		public string CisloDokladu;
		public DateTime DatumVystavenia;
		public DateTime DatumSplatnosti;
		public decimal Suma;
		public decimal Uhradene;

		public OmegaInvoice(DataRow row)
		{
			ID = (int)row["ID"];
			PartnerID = (int)row["PartnerID"];
			CisloDokladu = row["CisloDokladu"].ToString();
			DatumVystavenia = (DateTime)row["DatumVystavenia"];
			DatumSplatnosti = (DateTime)row["DatumSplatnosti"];
			Suma = (decimal)row["Suma"];
			Uhradene = (decimal)row["Uhradene"];
		}
	}
}
