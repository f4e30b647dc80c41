using System;
using System.Data;

namespace Pharma.Entities
{
	/// <summary>
	/// A promotional material (leaflet, sample ...) that representatives hand out; TrackAmount: its
	/// pieces are counted in their stock.
	/// </summary>
	public class RegisteredMaterial
	{
		private Guid primaryKey;
		private string name;
		private bool isActive;
		private bool trackAmount;

		public RegisteredMaterial(DataRow row)
		{
			primaryKey = (Guid)row["id_Material"];
			name = Convert.ToString(row["Name"]);
			isActive = Convert.ToBoolean(row["IsActive"]);
			trackAmount = Convert.ToBoolean(row["TrackAmount"]);
		}

		public Guid PrimaryKey { get { return primaryKey; } }
		public string Name { get { return name; } }
		public bool IsActive { get { return isActive; } }
		public bool TrackAmount { get { return trackAmount; } }
	}

	/// <summary>
	/// The pieces of one material in a representative's stock.
	/// </summary>
	public class StockItem
	{
		private Guid primaryKey;
		private int id_User;
		private Guid id_Material;
		private string name;
		private int actualAmount;

		public StockItem(DataRow row)
		{
			primaryKey = (Guid)row["id_StockItem"];
			id_User = Convert.ToInt32(row["id_User"]);
			id_Material = (Guid)row["id_Material"];
			name = Convert.ToString(row["Name"]);
			actualAmount = Convert.ToInt32(row["ActualAmount"]);
		}

		public static StockItem[] InstancesFromTable(DataTable table)
		{
			StockItem[] result = new StockItem[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new StockItem(table.Rows[i]);
			return result;
		}

		public Guid PrimaryKey { get { return primaryKey; } }
		public int Id_User { get { return id_User; } }
		public Guid Id_Material { get { return id_Material; } }
		public string Name { get { return name; } }
		public int ActualAmount { get { return actualAmount; } }
	}

	/// <summary>
	/// A change of a representative's stock of one material: pieces taken in (positive) or handed
	/// out (negative), at a visit (EventId) or without one (Research.NullInt).
	/// </summary>
	public class StockMovement
	{
		private Guid primaryKey = Guid.NewGuid();
		private int userId;
		private RegisteredMaterial material;
		private int eventId = Research.NullInt;
		private int itemsCount;
		private DateTime movementDate = DateTime.Now;

		public StockMovement(int userId, RegisteredMaterial material, int eventId, int itemsCount)
		{
			this.userId = userId;
			this.material = material;
			this.eventId = eventId;
			this.itemsCount = itemsCount;
		}

		/// <summary>
		/// The row carries the movement and its material's columns.
		/// </summary>
		public StockMovement(DataRow row)
		{
			primaryKey = (Guid)row["id_StockMovement"];
			userId = Convert.ToInt32(row["id_User"]);
			material = new RegisteredMaterial(row);
			eventId = row["id_Activity"] == DBNull.Value ? Research.NullInt : Convert.ToInt32(row["id_Activity"]);
			itemsCount = Convert.ToInt32(row["ItemsCount"]);
			movementDate = Convert.ToDateTime(row["MovementDate"]);
		}

		public static StockMovement[] InstancesFromTable(DataTable table)
		{
			StockMovement[] result = new StockMovement[table.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new StockMovement(table.Rows[i]);
			return result;
		}

		public Guid PrimaryKey { get { return primaryKey; } }
		public int UserId { get { return userId; } }
		public RegisteredMaterial Material { get { return material; } }
		public int EventId { get { return eventId; } }
		public int ItemsCount { get { return itemsCount; } set { itemsCount = value; } }
		public DateTime MovementDate { get { return movementDate; } }
	}
}
