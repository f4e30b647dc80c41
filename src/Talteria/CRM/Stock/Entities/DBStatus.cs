using System;
using System.Data;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// A status (of a delivery bill, or of a product: DBStatusDB.GetAllDBStatus lists the product
	/// statuses, which ProductDB.GetActiveProducts filters by), with its name in the current culture.
	/// </summary>
	[Serializable]
	public class DBStatus
	{
		private int _id;
		private string _name;

		public DBStatus(DataRow data)
		{
			this._id = (int)data["id"];
			this._name = Convert.ToString(data["Name"]);
		}

		public int id
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
		}

		public static DBStatus[] InstancesFromTable(DataTable data)
		{
			DBStatus[] instances = new DBStatus[data.Rows.Count];
			for (int i = 0; i < instances.Length; i++)
				instances[i] = new DBStatus(data.Rows[i]);
			return instances;
		}
	}
}
