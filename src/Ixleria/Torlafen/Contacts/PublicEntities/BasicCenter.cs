/*
 * Builds a centre from a data row through its headquarters base class, and reports the
 * HeadQuarters external type rather than a type of its own.
 */
using System;
using System.Data;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Basic data of a centre.
	/// </summary>
	[Serializable]
	public class BasicCenter : BasicHeadQuarters, IBasicCenter
	{
		public BasicCenter(DataRow row)
			: base(row)
		{
		}

		public override int ExternalType
		{
			get { return (int)Ixleria.Core.ExternalTypes.HeadQuarters; }
		}
	}
}
