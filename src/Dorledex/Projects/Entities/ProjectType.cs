namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// A type of projects (row of dorledex0_sep_typprojektu).
	/// </summary>
	public class ProjectType : IProjectType
	{
		private int id;
		private string name;
		private string description;

		/// <summary>
		/// Values come from a project row. Changing Name or Description here changes only this
		/// object; nothing stores them.
		/// </summary>
		public ProjectType(int id, string name, string description)
		{
			this.id = id;
			this.name = name;
			this.description = description;
		}

		public int Id
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}
	}
}
