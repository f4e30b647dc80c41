namespace Talteria.CRM.Core
{
	/// <summary>
	/// Versions of the program's parts; the database version is Core.Versions.DB.
	/// </summary>
	public class Versions
	{
		private static Versions instance = new Versions();

		public static Versions Instance
		{
			get {return instance;}
		}

		public string DatabaseVersion
		{
			get {return global::Core.Versions.DB.ToString();}
		}
	}
}
