namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of primary entity - компания
	/// </summary>
	#endregion
	public interface IFirm : ICenter, IHeadQuarters, IBasicFirm
	{
		#region docs
		/// <summary>
		/// Subordinated firms
		/// </summary>
		#endregion
		IBasicFirm[] Firms { get; }
	}
}
