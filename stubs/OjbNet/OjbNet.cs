// Stands in for the OJB.NET object/relational mapper (third-party, not on NuGet). Only what the
// SEP objects of Dorledex.SepNg2 are declared with: the persistent base class with its
// primary key and the marker interfaces; nothing in the tree calls a broker, query or cache.
namespace Ojb.Net.Framework.Po
{
	public interface IPersistable { }
	public interface IEditable { }
	public interface ICreatable { }
	public interface IDeletable { }
}

namespace Ojb.Net.Facade.Po
{
	using Ojb.Net.Framework.Po;

	/// <summary>A persistent object: new ones have no key until stored; read ones carry their key.</summary>
	public abstract class EditableObject : IPersistable, IEditable, ICreatable, IDeletable
	{
		private object[] primaryKey;

		protected EditableObject()
		{
			primaryKey = new object[0];
		}

		protected EditableObject(object primaryKey)
		{
			this.primaryKey = new object[] { primaryKey };
		}

		/// <summary>A composite key, its int parts joined by "-" (e.g. "3-7").</summary>
		protected EditableObject(string compositeKey)
		{
			string[] parts = compositeKey.Split('-');
			this.primaryKey = new object[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				this.primaryKey[i] = int.Parse(parts[i]);
		}

		public object[] PrimaryKey
		{
			get { return primaryKey; }
		}
	}
}

namespace Ojb.Net.Framework.Cache { }
namespace Ojb.Net.Framework.Query { }
namespace Ojb.Net.Facade.Env { }
namespace Ojb.Net.Facade.Exceptions { }
