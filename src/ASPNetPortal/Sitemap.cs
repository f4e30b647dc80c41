/*
 * Builds the portal sitemap as an array of tabs, each holding its modules, sorted by tab name. Get
 * reads one flat result set with a row per tab and module, groups the rows by tab name in a
 * hashtable, and asks the links user control for each module's entries. The calling thread must
 * set currentPage first, because the control is loaded through that page.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace ASPNetPortal
{
	/// <summary>
	/// Sitemap:  This class encapsulates all the information in the portal sitemap
	///	          including Tabs and the Modules contained in those tabs.
	/// </summary>
	public class Sitemap
	{
		/// <summary>
		/// Held per thread, so a page set on one thread is not seen by another; if it is left null,
		/// Get fails at its first line.
		/// </summary>
		[ThreadStatic]
		public static Page currentPage;
		public static TabItemWithModuleItems[] Get
		{
			get
			{
				object tabManager = currentPage.LoadControl("~/desktopmodules/links.ascx");
				ISiteMapContainer TabManager = (ISiteMapContainer)tabManager;

				TabItemWithModuleItems[] tabs;

				AdminDB admin = new AdminDB();
				DataSet myDataSet = admin.GetSiteMapModules();

				DataTable myDataTable;
				DataRowCollection rows;
				
				Hashtable tabsHashTable;

				myDataTable = myDataSet.Tables[0];
				rows = myDataTable.Rows;

				tabsHashTable = new Hashtable();

				foreach(DataRow row in rows)
				{
					string TabName = (string)row["TabName"];

					// A tab is registered by the first of its rows whose Visible value parses
					// true; earlier rows of that tab are dropped, modules included.
					if (!tabsHashTable.ContainsKey(TabName))
					{
						TabItemWithModuleItems newTabItem = new TabItemWithModuleItems(row);

						bool displayed = Boolean.Parse(row["visible"].ToString());

						if (!displayed) 
						{
							continue;
						}

						tabsHashTable.Add(TabName, newTabItem);
					}

					TabItemWithModuleItems tabItem = tabsHashTable[TabName] as TabItemWithModuleItems;

					// Exact, case-sensitive match after trimming; image module rows add no module,
					// so a tab can end up with no items.
					if (String.Compare(row["desktopSRC"].ToString().Trim(),"~/DesktopModules/ImageModule.ascx")!=0)
					{
						ContainedModuleItem moduleItem = new ContainedModuleItem(row);
						// Any failure from getContent, including a non-numeric ModuleID, is
						// swallowed and the module is still added.
						try
						{
							moduleItem.entryArray = TabManager.getContent(Int32.Parse(row["ModuleID"].ToString()));
						}
						catch(System.Exception){}
						tabItem.items.Add(moduleItem);
					}
				}

				tabs = new TabItemWithModuleItems[tabsHashTable.Count];
				
				int i = 0;
				ArrayList keys = new ArrayList(tabsHashTable.Keys);

				// Tabs come out in string order of their names, not by TabOrder.
				keys.Sort();
				foreach(object obj in keys)
				{
					string key = (string)obj;
					tabs[i] = (TabItemWithModuleItems)tabsHashTable[key];
					i++;
				}
				return tabs;
			}
		}

	

	}

	/// <summary>
	/// TabItemWithModuleItems: This class represents a single tab inside the sitemap. It contains
	///                         the modules that are part of the tab with a Module object.
	/// </summary>
	public class TabItemWithModuleItems : TabItem
	{
		internal System.Collections.ArrayList items = new System.Collections.ArrayList();

		public ModuleItem[] Items
		{ 
			get { return (ModuleItem[]) items.ToArray(typeof(ModuleItem)); }
		}

		internal TabItemWithModuleItems(DataRow row) 
		{ 

			this.TabOrder = (int) row["TabOrder"];
			this.TabName = (string) row["TabName"];
			this.TabId = (int) row["TabID"];
			// Appending an empty string turns a DBNull into an empty string instead of failing a
			// cast.
			this._AuthorizedRoles = row["AuthorizedRoles"]+"";
			this.visible = Boolean.Parse(row["Visible"].ToString());
		}

		private bool visible = false;
		public bool Visible{get{return visible;}}

		private string _AuthorizedRoles = "";
		public string AuthorizedRoles{get{return _AuthorizedRoles;}}
	}
}
