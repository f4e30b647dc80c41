namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for email address
	/// </summary>
	#endregion
	public interface IEmail
	{
		#region docs
		/// <summary>
		/// Email address
		/// </summary>
		#endregion
		string Address { get; set; }
	}
}
