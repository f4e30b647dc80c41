using System;
using System.Collections;
using System.Data;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// Base of the entities that check their own values.
	/// </summary>
	[Serializable]
	public abstract class Entity
	{
		protected Entity()
		{
		}

		protected Entity(DataRow data)
		{
		}

		/// <summary>
		/// Returns false with the reasons in integrityErrors when the values break the rules; this
		/// level has no rules.
		/// </summary>
		protected virtual bool CheckIntegrity(out ArrayList integrityErrors)
		{
			integrityErrors = new ArrayList();
			return true;
		}
	}
}
