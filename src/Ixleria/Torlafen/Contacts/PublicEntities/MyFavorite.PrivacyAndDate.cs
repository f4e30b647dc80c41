using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	public partial class MyFavorite
	{
		/// <summary>
		/// Whether only its owner sees the favourite; unknown counts as not private.
		/// </summary>
		public bool IsPrivate
		{
			get { return !isPrivate.IsNull && isPrivate._Bool; }
			set { isPrivate = new NullableBool(value); }
		}

		public DateTime CreatedDate
		{
			get { return _createdDate.IsNull ? DateTime.MinValue : _createdDate.GetDateTime; }
			set { _createdDate = new NullableDateTime(value); }
		}
	}
}
