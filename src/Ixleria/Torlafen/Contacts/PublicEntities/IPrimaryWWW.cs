namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for WWW address with information if it is primary
	/// </summary>
	#endregion
	public interface IPrimaryWWW : IWWW
	{
		#region docs
		/// <summary>
		/// Is www address primary?
		/// </summary>
		#endregion
		bool IsPrimary { get; }
	}
}
