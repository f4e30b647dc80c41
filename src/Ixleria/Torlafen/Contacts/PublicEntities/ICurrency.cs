using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for currencies
	/// </summary>
	#endregion
	public interface ICurrency
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		NullableGuid Id_Currency { get; }

		#region docs
		/// <summary>
		/// Name of currency
		/// </summary>
		#endregion
		string Name { get; }

		#region docs
		/// <summary>
		/// Code of currency
		/// </summary>
		#endregion
		string Code { get; }
	}
}
