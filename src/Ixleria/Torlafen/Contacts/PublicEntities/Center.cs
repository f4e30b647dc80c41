using System;
using System.Data;
using Ixleria.Core;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A centre (a branch of a firm).
	/// </summary>
	[Serializable]
	public class Center : HeadQuarters, ICenter
	{
		protected internal Center()
			: base()
		{
		}

		protected internal Center(DataSet contactDataSet)
			: base(contactDataSet)
		{
		}

		/// <summary>
		/// Reports the firm kind when the runtime object implements IFirm, otherwise the
		/// HeadQuarters kind.
		/// </summary>
		public override int ExternalType
		{
			get { return this is IFirm ? (int)ExternalTypes.Firm : (int)ExternalTypes.HeadQuarters; }
		}
	}
}
