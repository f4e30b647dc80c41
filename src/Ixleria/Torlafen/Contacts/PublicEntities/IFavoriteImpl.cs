namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Implementation of IFavorite
	/// </summary>
	#endregion
	public interface IFavoriteImpl
		: IMyFavoriteImpl
	{
		#region docs
		/// <summary>
		/// Login name
		/// </summary>
		#endregion
		string id_User { get; set; }
	}
}
