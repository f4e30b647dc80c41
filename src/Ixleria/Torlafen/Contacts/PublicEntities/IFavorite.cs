namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Entity that represents reference to some contact from IAM
	/// </summary>
	#endregion
	public interface IFavorite
		: IMyFavorite
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		string PrimaryKey { get; }

		#region docs
		/// <summary>
		/// Login name of owner
		/// </summary>
		#endregion
		string FavoriteOwner { get; }
	}
}
