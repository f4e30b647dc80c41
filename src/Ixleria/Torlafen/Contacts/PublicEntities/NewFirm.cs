using System;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public class NewFirm : NewCenter, INewFirm
	{
		protected Guid[]  subOrdinateFirmsPrimaryKeys;

		#region Constructors
		public NewFirm():base()
		{
			// Subordinate firm keys start as an empty array, like the center and person arrays
			// from NewHeadQuarters.
			subOrdinateFirmsPrimaryKeys = new Guid[0];
		}
		#endregion

		#region Properties
		public Guid[] SubOrdinateFirmsPrimaryKeys
		{
			get{return subOrdinateFirmsPrimaryKeys;}
			// The array is stored as given, and null is accepted.
			set
			{
				subOrdinateFirmsPrimaryKeys = value;
			}
		}
		#endregion
	}
}
