using System;
using System.Collections;
using System.Data;

using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// The activity types held in memory (loaded by proc_ACT_GetAllActivityTypes, sorted by name).
	/// </summary>
	public class ActivityTypes
	{
		/// <summary>
		/// The kinds under the names some callers use.
		/// </summary>
		public class ActivityKinds
		{
			public const Activity.Kinds Event = Activity.Kinds.Event;
			public const Activity.Kinds Task = Activity.Kinds.Task;
		}

		private class Cache : ItemsCache
		{
			public override Hashtable LoadItems()
			{
				Hashtable items = new Hashtable();
				foreach (DataRow row in ActivityTypeDataServices.GetAllActivityTypes().Rows)
				{
					ActivityType item = new ActivityType(row);
					// With a repeated key, the later row replaces the earlier one.
					items[item.PrimaryKey] = item;
				}
				return items;
			}

			public override SortedList SortItems(Hashtable dataToSort)
			{
				SortedList sorted = new SortedList();
				foreach (ActivityType item in dataToSort.Values)
					sorted[(item.Name + "").ToLower() + "\t" + item.PrimaryKey] = item;
				return sorted;
			}
		}

		private static Cache cache = new Cache();

		public static IActivityType GetItemByPrimaryKey(int primaryKey)
		{
			return (IActivityType)cache.GetItemByPrimaryKey(primaryKey);
		}

		public static bool ItemWithPrimaryKeyExists(int primaryKey)
		{
			return cache.ItemWithPrimaryKeyExists(primaryKey);
		}

		public static bool ItemWithNameExists(string name)
		{
			foreach (IActivityType item in ListAllItems())
				if (string.Compare(item.Name, name, true) == 0)
					return true;
			return false;
		}

		public static IActivityType[] ListAllItems()
		{
			object[] items = cache.ListAllItems();
			IActivityType[] result = new IActivityType[items.Length];
			// A new typed array on every call, so callers may change it without touching the
			// cache.
			items.CopyTo(result, 0);
			return result;
		}

		public static IActivityType[] ListActiveItems()
		{
			ArrayList active = new ArrayList();
			foreach (IActivityType item in ListAllItems())
				if (item.IsActive)
					active.Add(item);
			return (IActivityType[])active.ToArray(typeof(IActivityType));
		}

		public static void ReLoad()
		{
			cache.ReLoad();
		}
	}
}
