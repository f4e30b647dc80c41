using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A sub-category of a software product line.
	/// </summary>
	[Serializable]
	public class SWProductLineSubCategory
	{
		public string Code;
		public string Description;
		public string Color;
		public bool IsActive;
		public int ProductLine_Id;
	}
}
