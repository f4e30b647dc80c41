/*
 * Holds tab and module data read from portal tables. It defines a tab entry that sorts by
 * TabOrder, and two read-only records that copy a tab's or module's name for one culture out of a
 * DataRow.
 */
namespace ASPNetPortal
{
	using System;
	using System.Data;

	[Serializable]
	public class TabItem : IComparable
	{
		int _tabOrder;
		string _name=null;
		int _id;
		int _layout;

		public int TabLayout 
		{
			set {
				_layout = value;
			}
			get {
				return _layout;
			}
		}


		public int TabOrder 
		{
			set {
				_tabOrder = value;
			}
			get {
				return _tabOrder;
			}
		}

		public string TabName 
		{
			set {
				_name = value;
			}
			get {
				return _name;
			}
		}

		public int TabId 
		{
			set {
				_id = value;
			}
			get {
				return _id;
			}
		}

		/// <summary>
		/// Sorting TabItem objects orders them by ascending TabOrder. A null argument counts as
		/// smaller, and any object that isn't a TabItem makes the cast throw.
		/// </summary>
		public int CompareTo(Object value) 
		{
			if (value == null)
				return 1;
   
			int compareOrderTo = ((TabItem)value).TabOrder;
    
			if ( TabOrder == compareOrderTo ) return 0;
			else if (TabOrder < compareOrderTo) return -1;
			else if (TabOrder > compareOrderTo ) return 1; 

			return 0;
		}
	}

	public class TabNameItem
	{
		int tabId;
		string culture;
		string tabName;

		/// <summary>
		/// Each column is cast directly, so a DBNull, or a value of another type such as a long
		/// TabId, throws InvalidCastException.
		/// </summary>
		public TabNameItem(DataRow row)
		{
			tabId=(int) row["TabId"];
			culture=(string) row["CultureName"];
			tabName=(string) row["TabName"];
		}

		public int TabId
		{
			get {return tabId;}
		}
		
		public string Culture
		{
			get {return culture;}
		}
		
		public string TabName
		{
			get {return tabName;}
		}
	}

	public class ModuleNameItem
	{
		int moduleId;
		string culture;
		string moduleName;

		/// <summary>
		/// Uses the same direct casts, reading the ModuleId, CultureName and ModuleTitle columns.
		/// </summary>
		public ModuleNameItem(DataRow row)
		{
			moduleId=(int) row["ModuleId"];
			culture=(string) row["CultureName"];
			moduleName=(string) row["ModuleTitle"];
		}

		public int ModuleId
		{
			get {return moduleId;}
		}
		
		public string Culture
		{
			get {return culture;}
		}
		
		public string ModuleName
		{
			get {return moduleName;}
		}
	}
}
