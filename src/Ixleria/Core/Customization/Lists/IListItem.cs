/*
 * A list entry with integer key, text value, and active and read-only flags.
 */
namespace Ixleria.Core.Customization.Lists
{
	public interface IListItem
	{
		int Key
		{
			get;
			set;
		}
		string Value
		{
			get;
			set;
		}

		bool IsActive
		{
			get;
			set;
		}

		bool IsReadOnly
		{
			get;
			set;
		}
	}
}
