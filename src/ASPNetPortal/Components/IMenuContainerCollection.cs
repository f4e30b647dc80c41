/*
 * Contract for a collection of menu entries that binds data, checks its data source, and maps each
 * DataRow to a link URL and display text.
 */
using System.Collections;
using System.Data;

namespace ASPNetPortal.Components
{
	internal interface IMenuContainerCollection : ICollection
	{
		void BindData();
		bool CheckDataSource();
		string GetNavigateUrl(DataRow row);
		string GetDisplayName(DataRow row);
	}
}
