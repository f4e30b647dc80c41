using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for views
	/// </summary>
	#endregion
	public interface ISearchInfo
    {
        #region docs
        /// <summary>
        /// Number of records
        /// </summary>
        #endregion
		int Count { get; set; }

        #region docs
        /// <summary>
        /// First letter of records
        /// </summary>
        #endregion
		char FirstLetter { get; set; }

        #region docs
        /// <summary>
        /// Number of first record
        /// </summary>
        #endregion
		int StartPosition { get; set; }

        #region docs
        /// <summary>
        /// Number of records in one page
        /// </summary>
        #endregion
		int ResultSetSize { get; set; }

        #region docs
        /// <summary>
        /// Name of sorted column
        /// </summary>
        #endregion
		string OrderBy { get; set; }

        #region docs
        /// <summary>
        /// Type of sorting
        /// </summary>
        #endregion
		string OrderType { get; set; }
    }
}
