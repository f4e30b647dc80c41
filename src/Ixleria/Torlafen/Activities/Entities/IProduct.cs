/*
 * Contract for a named product with a read-only key and an active flag.
 */
namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IProduct : IEntity
	{
		int PrimaryKey { get; }
		string Name { get; set; }
		bool IsActive { get; set; }
	}
}
