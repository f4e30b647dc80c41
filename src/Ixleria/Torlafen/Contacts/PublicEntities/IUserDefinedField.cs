using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	#region docs
	/// <summary>
	/// Entity that represents user-defined field
	/// </summary>
	#endregion
	public interface IUserDefinedField
	{
		#region docs
		/// <summary>
		/// Primary key
		/// </summary>
		#endregion
		Guid Id_UDF { get; }

		#region docs
		/// <summary>
		/// Name
		/// </summary>
		#endregion
		string Name { get; }

		#region docs
		/// <summary>
		/// Value
		/// </summary>
		#endregion
		object Value { get; }
	}
}
