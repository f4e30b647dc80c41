using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Interface of basic entity
	/// </summary>
	#endregion
	public interface IBasicHeadQuarters
		: IBasicContactWithName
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
		/// Primary key of Residency address
		/// </summary>
		#endregion
		NullableGuid Id_ResidencyAddress { get; }

		#region docs
		/// <summary>
		/// Primary key of Office address
		/// </summary>
		#endregion
		NullableGuid Id_OfficeAddress { get; }

		#region docs
		/// <summary>
		/// Phone number
		/// </summary>
		#endregion
		IPhone Phone { get; set; }

		#region docs
		/// <summary>
		/// Email address
		/// </summary>
		#endregion
		IEmail Email { get; set; }

		#region docs
		/// <summary>
		/// Web-site's URL
		/// </summary>
		#endregion
		IWWW WWW { get; set; }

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
	}
}
