/*
 * Wraps a DataRow and exposes its ItemID, Title and Description columns as untyped properties that
 * read and write the row directly, so setting one changes the row itself.
 */
using System.Data;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Description of MenuContainerBinder.
	/// </summary>
	public class MenuContainerBinder
	{
		protected DataRow rw;

		public MenuContainerBinder(DataRow row)
		{
			rw = row;
		}

		public object ItemID
		{
			get { return rw["ItemID"]; }
			set { rw["ItemID"] = value; }
		}
	
		public object Title
		{
			get { return rw["Title"]; }
			set { rw["Title"] = value; }
		}

		public object Description
		{
			get { return rw["Description"]; }
			set { rw["Description"] = value; }
		}
	}
}
