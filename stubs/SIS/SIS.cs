// Stand-in for the SIS connector library (SIS order database and its import into the CRM), which
// can't be had. The SIS data are a DataSet XML file (appSetting SIS_DataFile) with the tables
// obj (ide_obj, vystaveno, ide_zakaznici), obj_pol (ide_obj, nazev_obj_pol, pocet, cena,
// DPH_obj_pol), zakaznici (FirmName, LastName, Manager) and produkty (ProductName).
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace SIS.DataLayer
{
	public class OrderDataLayer
	{
		internal static DataSet Data
		{
			get
			{
				DataSet ds = new DataSet();
				ds.ReadXml(ConfigurationSettings.AppSettings["SIS_DataFile"]);
				return ds;
			}
		}

		public static DataTable GetAllOrders()
		{
			return Data.Tables["obj"];
		}

		public static DataTable GetItemsForOrder(int id)
		{
			DataTable items = Data.Tables["obj_pol"];
			DataTable res = items.Clone();
			foreach (DataRow row in items.Select("ide_obj = '" + id + "'"))
				res.ImportRow(row);
			return res;
		}
	}
}

namespace SIS.Services
{
	/// <summary>
	/// Hands the SIS customers (of one manager) and products to the CRM's import tables and runs
	/// the CRM's import of them.
	/// </summary>
	public class ImportServices
	{
		public static void ImportContacts(string manager)
		{
			foreach (DataRow row in SIS.DataLayer.OrderDataLayer.Data.Tables["zakaznici"].Select())
				if (manager == null || manager.Length == 0 || row["Manager"].ToString() == manager)
					Execute("INSERT INTO ImportedContact (FirmName, LastName) VALUES (@a, @b)", row["FirmName"], row["LastName"]);
			Execute("proc_IMPORT_ImportContacts", null, null);
		}

		public static void ImportProducts()
		{
			foreach (DataRow row in SIS.DataLayer.OrderDataLayer.Data.Tables["produkty"].Rows)
				Execute("INSERT INTO PL_ProductImport (ProductName) VALUES (@a)", row["ProductName"], null);
			Execute("proc_IMPORT_ImportProducts", null, null);
		}

		static void Execute(string sql, object a, object b)
		{
			using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
			{
				SqlCommand cmd = new SqlCommand(sql, conn);
				if (sql.IndexOf(' ') < 0)
					cmd.CommandType = CommandType.StoredProcedure;
				if (a != null) cmd.Parameters.AddWithValue("@a", a);
				if (b != null) cmd.Parameters.AddWithValue("@b", b);
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}
	}
}
