using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Example of a searched contact: the filled fields are searched for.
	/// </summary>
	public interface IBasicContactSearchExample
	{
		string Name { get; set; }
		string EmailAddress { get; set; }
		/// <summary>
		/// An array, so one search can cover several contact types.
		/// </summary>
		int[] Type { get; set; }
		int OmegaId { get; set; }
		/// <summary>
		/// Nullable, so the deleted state can be left out of the search.
		/// </summary>
		NullableBool IsDeleted { get; set; }
	}

	public interface IBasicHQSearchExample : IBasicContactSearchExample
	{
		string ICO { get; set; }
		string Category { get; set; }
	}

	public interface IBasicFirmSearchExample : IBasicHQSearchExample
	{
	}

	public interface IFirmSearchExample : IBasicFirmSearchExample
	{
	}

	public interface IPersonSearchExample : IBasicPersonSearchExample
	{
	}
}
