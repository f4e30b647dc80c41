/*
 * A MyFavorite that also carries a primary key and an owner id read from its data row. Both are
 * read-only and stay null or empty for favorites built without a row.
 */
using System.Data;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{

	public class Favorite : MyFavorite,IFavorite
	{

        #region Definition
        #region Constants and vars

        private string _PrimaryKey = null;

	    private string _favoriteOwner = string.Empty;

	    #endregion
        #region Constructors
        public Favorite(): base()
		{
        }

		/// <summary>
		/// The base constructor first reads the contact, name and other shared columns. This
		/// constructor then takes the PrimaryKey and id_User columns as strings.
		/// </summary>
		public Favorite(DataRow favoriteRow):base (favoriteRow)
		{
			this._PrimaryKey =(string) ASPNetPortal.Functions.GetValueFromDataRow(favoriteRow,"PrimaryKey",typeof(string));
            this._favoriteOwner = (string)ASPNetPortal.Functions.GetValueFromDataRow(favoriteRow, "id_User", typeof(string));		
		}

		/// <summary>
		/// Calls the parameterless base constructor and then stores impl. favoriteImpl expects this same
		/// object to be an IFavoriteImpl.
		/// </summary>
		protected internal Favorite(IMyFavoriteImpl impl)
		{
			this.impl = impl;
		}
	    #endregion
        #endregion
        #region Properties
        #region Public Properties

        public string PrimaryKey
		{
			get { return _PrimaryKey; } 
		}

		public string FavoriteOwner
		{
			get { return _favoriteOwner;} 
		} 
	    #endregion
        #region private Properties

        /// <summary>
        /// Reading this casts the shared impl field, so it throws InvalidCastException when impl
        /// holds something that is not an IFavoriteImpl.
        /// </summary>
        private IFavoriteImpl favoriteImpl
		{
			
			get{return (IFavoriteImpl) impl;}
			set{impl = value;}

		} 
	    #endregion
        #endregion
    }
}
