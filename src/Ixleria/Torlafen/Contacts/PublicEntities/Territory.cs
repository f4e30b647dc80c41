namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A sales territory (a row of the Territory table).
	/// </summary>
	public class Territory
	{
		private int id;
		private string name;

		public Territory(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public int Id
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}
	}
}
