/*
 * Contract for a named business source with an active flag.
 */
namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IBusinessSource : IEntity
	{
		int PrimaryKey { get; }
		bool IsActive { get; set; }
		string Name { get; set; }
	}
}
