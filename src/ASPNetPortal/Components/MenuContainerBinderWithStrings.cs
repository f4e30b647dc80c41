/*
 * Adds string-typed views of the base binder's columns plus a ModuleId read from the same row;
 * setters pass values straight to the base properties and so into the row.
 */
using System;
using System.Data;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Description of MenuContainerBinderWithStrings.
	/// </summary>
	public class MenuContainerBinderWithStrings : ASPNetPortal.Components.MenuContainerBinder
	{
		public MenuContainerBinderWithStrings(DataRow row) : base (row)
		{
		}
		public new string ItemID
		{
			get 
			{
				if (base.ItemID == null)
					return null;
				else 
				{
					return base.ItemID.ToString();
				}
			}
			set 
			{
				base.ItemID = value;	
			}
			
		}		
		public new string Title 
		{
			get {
				// The as cast yields null for DBNull or for any column value that is not a string.
				return base.Title as string;
			}
			
			set {
				base.Title = value;				
			}
		}
		public new string Description 
		{
			get {
				return base.Description as string;
			}
			
			set {
				base.Description = value;				
			}
		}
		public int ModuleId
		{
			get 
			{
				try
				{
					// Any failure here, such as DBNull or a missing ModuleId column, is caught and
					// reported as -1.
					return Convert.ToInt32(rw["ModuleId"]);
				}
				catch
				{
					return -1;
				}
			}
		}
	}
}
