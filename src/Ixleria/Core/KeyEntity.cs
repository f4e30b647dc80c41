using System.Xml.Serialization;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal;

namespace Ixleria.Core
{
	/// <summary>
	/// Class KeyEntity implements IKeyEntity
	/// </summary>
	public class KeyEntity : IKeyEntity
	{
		private     string _PrimaryId = null;
		private      int _ExternalType = 0;

		/// <summary>
		/// Class constructor
		/// </summary>
		public KeyEntity(object primaryId, ExternalTypes externalType)
		{
			// Stored as text whatever the key's type; a null primaryId throws here.
			_PrimaryId = primaryId.ToString(); 
			// Only the numeric value of the enum is kept.
			_ExternalType = (int) externalType;
		}
		
		/// <summary>
		/// Implements IExternalEntity's member - (Read-only) PrimaryId.
		/// </summary>
		public string PrimaryId
		{
			get { return _PrimaryId; }
		}

		/// <summary>
		/// Implements IExternalEntity's member - (Read-only) ExternalType.
		/// </summary>
		public int ExternalType
		{
			get { return _ExternalType; }
		}
	}
}
