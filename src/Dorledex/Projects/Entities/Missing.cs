namespace Dorledex.Projects.Entities
{
	/// <summary>A reported bug that work done (IResourceSpent.Bug) was spent on.</summary>
	public interface IBug
	{
	}

	/// <summary>A type of work (ISlot.AddResourceSpentType / DeleteResourceSpentType).</summary>
	public class ResourceSpentType : IResourceSpentType
	{
		private int id;
		private string name;

		public ResourceSpentType(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public int Id
		{
			get { return id; }
		}
	}

	/// <summary>A user allowed on a slot (ISlot.AddUser / DeleteUser), known by its id.</summary>
	public class User
	{
		private int idUser;

		public User(int idUser)
		{
			this.idUser = idUser;
		}

		public int IdUser
		{
			get { return idUser; }
		}
	}
}
