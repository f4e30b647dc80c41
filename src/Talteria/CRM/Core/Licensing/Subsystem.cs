namespace Talteria.CRM.Core.Licensing
{
	using System;
	using System.Data;

	/// <summary>
	/// A licensed part of the program: its id (a License.Subsystems name), shown name and number of named users.
	/// </summary>
	public class Subsystem
	{
		private string id;
		private string name;
		private int namedUsers;

		public Subsystem(string id, string name)
		{
			this.id = id;
			this.name = name;
		}

		/// <summary>
		/// From a subsystem row of a stored licence: columns Id, Name, NumberOfUsers (as the key's Subsystem elements).
		/// </summary>
		public Subsystem(DataRow dr)
		{
			this.id = dr["Id"].ToString();
			this.name = dr["Name"].ToString();
			this.namedUsers = Int32.Parse(dr["NumberOfUsers"].ToString());
		}

		public string Id
		{
			get {return this.id;}
		}

		public string Name
		{
			get {return this.name;}
		}

		public int NamedUsers
		{
			get {return this.namedUsers;}
			set {this.namedUsers = value;}
		}
	}
}
