using System;
using System.Collections;
using System.Threading;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Cached items from storage. for faster a access
	/// </summary>
	public abstract class ItemsCache
	{
		const int TimeOutInMilliseconds = 15000;
		protected ReaderWriterLock rwLock;
		protected Hashtable data;
		protected SortedList sortedData;
		protected bool isFilled;
		/// <summary>
		/// Function for loading items - must be implemented
		/// </summary>
		/// <returns></returns>
		public abstract Hashtable LoadItems();
		/// <summary>
		/// Function for sorting - must be implemented
		/// </summary>
		/// <param name="dataToSort"></param>
		/// <returns></returns>
		public abstract SortedList SortItems(Hashtable dataToSort);

		/// <summary>
		/// Constructor
		/// </summary>
		public ItemsCache()
		{
			rwLock = new ReaderWriterLock();
			isFilled = false;
		}

		/// <summary>
		/// Loads items from storage to cache.
		/// </summary>
		public void ReLoad()
		{
			LockCookie lc = new LockCookie();
			bool UpgradedFromReaderToWriterLock = false;
			if (rwLock.IsReaderLockHeld) 
			{
				lc = rwLock.UpgradeToWriterLock(TimeOutInMilliseconds);
				UpgradedFromReaderToWriterLock = true;
			}
			else
			{
				rwLock.AcquireWriterLock(TimeOutInMilliseconds);
			}
			try
			{
				isFilled = false;
				data = LoadItems();
				sortedData = SortItems(data);
				isFilled = true;
			}
			finally 
			{
				if (UpgradedFromReaderToWriterLock)
					rwLock.DowngradeFromWriterLock(ref lc);
				else
					rwLock.ReleaseWriterLock();
			}
		
		}

		/// <summary>
		/// Returns item by primary key.
		/// </summary>
		/// <param name="primaryKey">primary key of item to get</param>
		/// <returns>Correct item</returns>
		/// <exception cref="Exception"><c>ItemNotFoundException</c> if item with primary key is not found.</exception>
		public object GetItemByPrimaryKey(object primaryKey)
		{
			rwLock.AcquireReaderLock(TimeOutInMilliseconds);
			try
			{
				if (!isFilled || !data.ContainsKey(primaryKey)) 
				{
					ReLoad();
					if (!data.ContainsKey(primaryKey)) throw new Exception("ItemNotFoundException");
				}
	
				return data[primaryKey];
			}
			finally
			{
				rwLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Returns item by sort key.
		/// </summary>
		/// <param name="sortKey">sort key of item to get</param>
		/// <returns>Correct item</returns>
		/// <exception cref="Exception"><c>ItemNotFoundException</c> if item with sort key is not found.</exception>
		public object GetItemBySortKey(string sortKey)
		{
			string sortItem = sortKey.ToLower();
			rwLock.AcquireReaderLock(TimeOutInMilliseconds);
			try
			{
				if (!isFilled || !sortedData.ContainsKey(sortItem)) 
				{
					ReLoad();
					if (!sortedData.ContainsKey(sortItem)) throw new Exception("ItemNotFoundException");
				}
				return sortedData[sortItem];
			}
			finally
			{
				rwLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Determines whether item with primary key exists.
		/// </summary>
		/// <param name="primaryKey">primary key of item to check</param>
		/// <returns>True if item exists</returns>
		public bool ItemWithPrimaryKeyExists(object primaryKey)
		{
			rwLock.AcquireReaderLock(TimeOutInMilliseconds);
			try
			{
				if (!isFilled || !data.ContainsKey(primaryKey)) 
				{
					ReLoad();
					if (!data.ContainsKey(primaryKey)) return false;
				}
	
				return true;
			}
			finally
			{
				rwLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Determines whether item with name exists.
		/// </summary>
		/// <param name="name">name of item to check</param>
		/// <returns>True if item exists</returns>
		public bool ItemWithNameExists(object name)
		{
			string sortItem = name.ToString().ToLower();
			rwLock.AcquireReaderLock(TimeOutInMilliseconds);
			try
			{
				if (!isFilled || !sortedData.ContainsKey(sortItem)) 
				{
					ReLoad();
					if (!sortedData.ContainsKey(sortItem)) return false;
				}
	
				return true;
			}
			finally
			{
				rwLock.ReleaseReaderLock();
			}

		}


		/// <summary>
		/// Lists all items from this cache.
		/// </summary>
		/// <returns>Object array containing all cached items.</returns>
		public object[] ListAllItems()
		{
			rwLock.AcquireReaderLock(TimeOutInMilliseconds);
			try
			{
			
				if (!isFilled) ReLoad();
				object[] returnList = new object[data.Count];
				sortedData.Values.CopyTo(returnList, 0);
				return returnList;
			}
			finally
			{
				rwLock.ReleaseReaderLock();
			}
		}
		

	}
}
