namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for email address with information if it is primary
	/// </summary>
	#endregion
	public interface IPrimaryEmail : IEmail
	{
		#region docs
		/// <summary>
		/// Is address primary?
		/// </summary>
		#endregion
		bool IsPrimary { get; }
	}
}
