/*
 * Thrown by GeneralSimpleList.CreateItem when an item with the same value already exists.
 */
using System;

namespace Ixleria.Core.Customization.Lists
{
	public class ListItemAlreadyExistsException :Exception
	{
		public ListItemAlreadyExistsException():base("The item already exists in the list.")
		{}
	}
}
