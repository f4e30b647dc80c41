using System;
using System.Data;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// The kind of a stock movement (1 = issue on a delivery bill, 2 = cancel).
	/// </summary>
	[Serializable]
	public class XTypes
	{
		private int _id;
		private string _name;

		public XTypes(DataRow data)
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
	}
}
