using System;
using System.Collections;
using System.Data;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// Goal of an opportunity.
	/// </summary>
	public interface IBusinessGoal : IEntity
	{
		int PrimaryKey { get; }
		string Name { get; set; }
		bool IsActive { get; set; }
	}

	/// <summary>
	/// Business area of an opportunity.
	/// </summary>
	public interface IBusinessArea : IEntity
	{
		int PrimaryKey { get; }
		string Name { get; set; }
		bool IsActive { get; set; }
	}

	/// <summary>
	/// An item of the opportunities' code lists (goals, areas, sources): a key, a name and whether
	/// it is still offered.
	/// </summary>
	[Serializable]
	public class BusinessListItem : IEntity
	{
		private int primaryKey;
		private string name;
		private bool isActive;

		public BusinessListItem(DataRow data, string keyColumn)
		{
			// The key column is named by the subclass. Convert.ToInt32 takes any numeric column
			// type.
			this.primaryKey = Convert.ToInt32(data[keyColumn]);
			this.name = DbToBusinessTypesConverter.GetNullableString(data, "Name");
			// A missing or null IsActive counts as active.
			this.isActive = Convert.ToBoolean(DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsActive", true));
		}

		public int PrimaryKey { get { return primaryKey; } }
		public string Name { get { return name; } set { name = value; } }
		public bool IsActive { get { return isActive; } set { isActive = value; } }

		public bool NormalizeAndCheckIntegrity(out ArrayList integrityErrors)
		{
			integrityErrors = new ArrayList();
			this.name = StringNormalizer.NormalizeEmptyString(this.name);
			// Only the name is required. No length limit is checked here.
			if (this.name == null)
				integrityErrors.Add("The 'Name' property must be filled.");
			return integrityErrors.Count == 0;
		}

		public bool CanUpDate()
		{
			return PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Admins);
		}

		public bool CanDelete()
		{
			return CanUpDate();
		}
	}

	[Serializable]
	public class BusinessGoal : BusinessListItem, IBusinessGoal
	{
		/// <summary>
		/// The list classes differ only in the name of their key column.
		/// </summary>
		public BusinessGoal(DataRow data) : base(data, "id_BusinessGoal") { }
	}

	[Serializable]
	public class BusinessArea : BusinessListItem, IBusinessArea
	{
		public BusinessArea(DataRow data) : base(data, "id_BusinessArea") { }
	}

	[Serializable]
	public class BusinessSource : BusinessListItem, IBusinessSource
	{
		public BusinessSource(DataRow data) : base(data, "id_BusinessSource") { }
	}

	[Serializable]
	public class Product : BusinessListItem, IProduct
	{
		public Product(DataRow data) : base(data, "id_Product") { }
	}

	/// <summary>
	/// A code list held in memory, sorted by name.
	/// </summary>
	public abstract class BusinessListCache : ItemsCache
	{
		/// <summary>
		/// Returns the whole list. NewItem turns one of its rows into an item.
		/// </summary>
		protected abstract DataTable LoadTable();
		protected abstract BusinessListItem NewItem(DataRow row);

		public override Hashtable LoadItems()
		{
			Hashtable items = new Hashtable();
			foreach (DataRow row in LoadTable().Rows)
			{
				BusinessListItem item = NewItem(row);
				// With a repeated key, the later row replaces the earlier one.
				items[item.PrimaryKey] = item;
			}
			return items;
		}

		public override SortedList SortItems(Hashtable dataToSort)
		{
			SortedList sorted = new SortedList();
			foreach (BusinessListItem item in dataToSort.Values)
				sorted[(item.Name + "").ToLower() + "\t" + item.PrimaryKey] = item;
			return sorted;
		}

		/// <summary>
		/// The items (all or only the active ones) as an array of the given element type.
		/// </summary>
		public Array List(Type elementType, bool onlyActive)
		{
			ArrayList list = new ArrayList();
			foreach (BusinessListItem item in ListAllItems())
				if (!onlyActive || item.IsActive)
					list.Add(item);
			// The result is a new array of elementType. That is what lets the callers cast it to
			// their interface array type.
			return list.ToArray(elementType);
		}
	}

	public class BusinessGoals
	{
		private class Cache : BusinessListCache
		{
			protected override DataTable LoadTable() { return BusinessGoalDataServices.GetAllBusinessGoals(); }
			protected override BusinessListItem NewItem(DataRow row) { return new BusinessGoal(row); }
		}

		private static Cache cache = new Cache();

		/// <summary>
		/// The cast holds because List was asked for an array of IBusinessGoal.
		/// </summary>
		public static IBusinessGoal[] ListAllItems() { return (IBusinessGoal[])cache.List(typeof(IBusinessGoal), false); }
		public static IBusinessGoal[] ListAllActiveItems() { return (IBusinessGoal[])cache.List(typeof(IBusinessGoal), true); }
		public static IBusinessGoal GetItemByPrimaryKey(int primaryKey) { return (IBusinessGoal)cache.GetItemByPrimaryKey(primaryKey); }
		public static void ReLoad() { cache.ReLoad(); }
	}

	public class BusinessAreas
	{
		private class Cache : BusinessListCache
		{
			protected override DataTable LoadTable() { return BusinessAreaDataServices.GetAllBusinessAreas(); }
			protected override BusinessListItem NewItem(DataRow row) { return new BusinessArea(row); }
		}

		private static Cache cache = new Cache();

		public static IBusinessArea[] ListAllItems() { return (IBusinessArea[])cache.List(typeof(IBusinessArea), false); }
		public static IBusinessArea[] ListAllActiveItems() { return (IBusinessArea[])cache.List(typeof(IBusinessArea), true); }
		public static IBusinessArea GetItemByPrimaryKey(int primaryKey) { return (IBusinessArea)cache.GetItemByPrimaryKey(primaryKey); }
		public static void ReLoad() { cache.ReLoad(); }
	}

	public class BusinessSources
	{
		private class Cache : BusinessListCache
		{
			protected override DataTable LoadTable() { return BusinessSourceDataServices.GetAllBusinessSources(); }
			protected override BusinessListItem NewItem(DataRow row) { return new BusinessSource(row); }
		}

		private static Cache cache = new Cache();

		public static IBusinessSource[] ListAllItems() { return (IBusinessSource[])cache.List(typeof(IBusinessSource), false); }
		public static IBusinessSource[] ListAllActiveItems() { return (IBusinessSource[])cache.List(typeof(IBusinessSource), true); }
		public static IBusinessSource GetItemByPrimaryKey(int primaryKey) { return (IBusinessSource)cache.GetItemByPrimaryKey(primaryKey); }
		public static void ReLoad() { cache.ReLoad(); }
	}
}

namespace Ixleria.Torlafen.Activities.Entities
{
	public class Products
	{
		private class Cache : BusinessListCache
		{
			protected override DataTable LoadTable() { return ProductDataServices.GetAllProducts(); }
			protected override BusinessListItem NewItem(DataRow row) { return new Product(row); }
		}

		private static Cache cache = new Cache();

		public static IProduct[] ListAllItems() { return (IProduct[])cache.List(typeof(IProduct), false); }
		public static IProduct[] ListAllActiveItems() { return (IProduct[])cache.List(typeof(IProduct), true); }
		public static IProduct GetItemByPrimaryKey(int primaryKey) { return (IProduct)cache.GetItemByPrimaryKey(primaryKey); }
		public static void ReLoad() { cache.ReLoad(); }
	}
}
