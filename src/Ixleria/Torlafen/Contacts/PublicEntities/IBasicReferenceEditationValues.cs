namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Entity that represents values that are appended to whole contacts' reference
	/// </summary>
	#endregion
	public interface IBasicReferenceEditationValues
	{
		#region docs
		/// <summary>
		/// Name of contact
		/// </summary>
		#endregion
		string Name { get; set; }

		#region docs
		/// <summary>
		/// Phone number
		/// </summary>
		#endregion
		string Phone { get; set; }

		#region docs
		/// <summary>
		/// Email address
		/// </summary>
		#endregion
		string EMail { get; set; }

		#region docs
		/// <summary>
		/// Note to contact
		/// </summary>
		#endregion
		string Note { get; set; }

		#region docs
		/// <summary>
		/// Represents is reference to contact his primary contact?
		/// </summary>
		#endregion
		bool IsPrimary { get; set; }
	}
}
