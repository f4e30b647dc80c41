/*
 * Settings a super listing control exposes: its view state, client ID, default sort field, whether
 * current settings are saved, and the most items that can be selected.
 */
using System.Web.UI;

namespace ASPNetPortal.UserControls
{
	public interface ISuperListingControlProperties
	{
		StateBag ViewState
		{
			get;
			set;
		}

		string ControlClientId
		{
			get;
			set;
		}

		string DefaultSortedField
		{
			get;
			set;
		}

		bool SaveCurrentSettings
		{
			get;
			set;
		}

		int MaximumOfSelectedItems
		{
			get;
			set;
		}
	}
}
