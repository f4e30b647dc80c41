using System.Diagnostics.CodeAnalysis;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Entity that represents a reference to some another contact that still is in the system
	/// </summary>
	#endregion
	public interface IReference
		: IBasicReference
	{
		#region docs
		/// <summary>
		/// Contact, for which is this reference
		/// </summary>
		#endregion
		IBasicContact ForContact { get; set; }

		#region docs
		/// <summary>
		/// Contact, from which is this reference
		/// </summary>
		#endregion
		IBasicContact FromContact { get; set; }

	}
}
