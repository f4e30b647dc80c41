using System.Data;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A named hour rate, a row of the HourRates table.
	/// </summary>
	public class HourRate
	{
		private int _Id;
		private string _Name;
		private decimal _Rate;

		public int Id
		{
			get { return _Id; }
		}

		public string Name
		{
			get { return _Name; }
		}

		public decimal Rate
		{
			get { return _Rate; }
		}

		public HourRate(DataRow row)
		{
			// Direct casts: the columns must hold non-null int, string and decimal values, or an
			// InvalidCastException is thrown.
			_Id = (int)row["Id"];
			_Name = (string)row["Name"];
			_Rate = (decimal)row["Rate"];
		}

		public static HourRate[] GetObjectFromDataTable(DataTable table)
		{
			HourRate[] rates = new HourRate[table.Rows.Count];

			for (int i = 0; i < rates.Length; i++)
				rates[i] = new HourRate(table.Rows[i]);

			return rates;
		}
	}
}
