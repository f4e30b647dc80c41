using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for new firms
	/// </summary>
	#endregion
	public interface INewFirm : INewCenter, INewHeadQuarters
	{
		#region docs
		/// <summary>
		/// Primary keys of subordinated firms
		/// </summary>
		#endregion
		Guid[] SubOrdinateFirmsPrimaryKeys { get; set; }
	}
}
