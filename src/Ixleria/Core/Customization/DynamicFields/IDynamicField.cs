/*
 * Exposes a read-only dynamic field of an entity: its entity id, string value, list-item value
 * type and order.
 */
using System;

namespace Ixleria.Core.Customization.DynamicFields
{
    using Ixleria.Core.Customization.Lists;
	public interface IDynamicField
    {
        int EntityId
        {
            get;
        }
        string Value
        {
            get;
        }

        IListItem ValueType
        {
            get;
        }

        int Order
        {
            get;
        }

	}
}
