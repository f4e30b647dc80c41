using System;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Paging and order of a search; Count is set to the number of contacts found.
	/// </summary>
	[Serializable]
	public class SearchInfo : ISearchInfo
	{
		private int count;
		private char firstLetter;
		private int startPosition;
		private int resultSetSize;
		private string orderBy;
		private string orderType;

		public int Count { get { return count; } set { count = value; } }
		public char FirstLetter { get { return firstLetter; } set { firstLetter = value; } }
		public int StartPosition { get { return startPosition; } set { startPosition = value; } }
		public int ResultSetSize { get { return resultSetSize; } set { resultSetSize = value; } }
		public string OrderBy { get { return orderBy; } set { orderBy = value; } }
		public string OrderType { get { return orderType; } set { orderType = value; } }
	}
}
