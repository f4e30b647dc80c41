using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface for new HQs
	/// </summary>
	#endregion
	public interface INewHeadQuarters
		: INewContact
	{
		#region docs
		/// <summary>
		/// ICO - number of organisation
		/// </summary>
		#endregion
		string ICO { get; set; }

		#region docs
		/// <summary>
		/// DIC - VAT number of organisation
		/// </summary>
		#endregion
		string DIC { get; set; }

		#region docs
		/// <summary>
		/// New residency address of HQ
		/// </summary>
		#endregion
		INewAddress ResidencyAddress { get; set; }

		#region docs
		/// <summary>
		/// New office address of HQ
		/// </summary>
		#endregion
		INewAddress OfficeAddress { get; set; }

		#region docs
		/// <summary>
		/// Phone number
		/// </summary>
		#endregion
		INewPhone Phone { get; set; }

		#region docs
		/// <summary>
		/// Email address
		/// </summary>
		#endregion
		INewEmail Email { get; set; }

		#region docs
		/// <summary>
		/// Web-site's URL
		/// </summary>
		#endregion
		INewWWW WWW { get; set; }

		#region docs
		/// <summary>
		/// Name of object
		/// </summary>
		#endregion
		string Name { get; set; }

		#region docs
		/// <summary>
		/// Business name of object
		/// </summary>
		#endregion
		string BusinessName { get; set; }

		#region docs
		/// <summary>
		/// Primary keys of subOrdinated centers
		/// </summary>
		#endregion
		Guid[] SubOrdinateCentersPrimaryKeys { get; set; }

		#region docs
		/// <summary>
		/// Primary keys of subOrdinated persons
		/// </summary>
		#endregion
		Guid[] SubOrdinatePersonsPrimaryKeys { get; set; }
	}
}
