/*
 * Entity contract: normalize and validate with an error list, and check update and delete rights.
 */
using System.Collections;

namespace Ixleria.Torlafen.Activities.Entities
{
	public interface IEntity
	{
        bool NormalizeAndCheckIntegrity(out ArrayList integrityErrors);
		bool CanUpDate();
		bool CanDelete();
    }
}
