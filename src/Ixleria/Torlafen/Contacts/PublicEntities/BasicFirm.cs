using System;
using System.Data;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Basic data of a firm.
	/// </summary>
	[Serializable]
	public class BasicFirm : BasicHeadQuarters, IBasicFirm
	{
		public BasicFirm()
			: base()
		{
		}

		public BasicFirm(DataRow row)
			: base(row)
		{
		}

		/// <summary>
		/// Marks this contact as a firm (ExternalTypes.Firm).
		/// </summary>
		public override int ExternalType
		{
			get { return (int)Ixleria.Core.ExternalTypes.Firm; }
		}
	}
}
