using System;
using System.Web.UI;
using Dorledex.Components.UserControls.SLC;

namespace Dorledex.Components.UserControls
{
	/// <summary>
	/// Listing grid that asks its owner for the data (RebindSLC) whenever it lists them, so the
	/// owner binds nothing itself; its events carry the SLC event arguments.
	/// </summary>
	[ParseChildren(true,"InnerDataGridForSuperListing")]
	public abstract class SLCNewVersion : SuperListingControl
	{
		/// <summary>
		/// The handler returns the data source instead of binding it; the control binds that value
		/// itself.
		/// </summary>
		public delegate object BindSLCEventHandler(object sender, EventArgs e);

		/// <summary>Returns the data source of the listing.</summary>
		public event BindSLCEventHandler RebindSLC;

		private SuperListingControlPropertyNotFoundEventHandler _PropertyNotFound;
		private SuperListingControlItemSelectionEventHandler _ItemSelected;
		private SuperListingControlItemEventHandler _ItemDoubleClicked;

		public new event SuperListingControlPropertyNotFoundEventHandler PropertyNotFound
		{
			add
			{
				_PropertyNotFound += value;
				// Removing before adding keeps the base handler attached once, however many
				// subscribers are added, so each base event is forwarded only once.
				base.PropertyNotFound -= new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(Base_PropertyNotFound);
				base.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(Base_PropertyNotFound);
			}
			remove { _PropertyNotFound -= value; }
		}

		public new event SuperListingControlItemSelectionEventHandler ItemSelected
		{
			add
			{
				_ItemSelected += value;
				base.ItemSelected -= new ASPNetPortal.UserControls.SuperListingControlItemSelectionEventHandler(Base_ItemSelected);
				base.ItemSelected += new ASPNetPortal.UserControls.SuperListingControlItemSelectionEventHandler(Base_ItemSelected);
			}
			remove { _ItemSelected -= value; }
		}

		public new event SuperListingControlItemEventHandler ItemDoubleClicked
		{
			add
			{
				_ItemDoubleClicked += value;
				base.ItemDoubleClicked -= new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(Base_ItemDoubleClicked);
				base.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(Base_ItemDoubleClicked);
			}
			remove { _ItemDoubleClicked -= value; }
		}

		/// <summary>
		/// Re-raises the base event with this control as sender and the SLC argument type. With no
		/// subscriber the value is null.
		/// </summary>
		private object Base_PropertyNotFound(object sender, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
		{
			if (_PropertyNotFound == null)
				return null;
			return _PropertyNotFound(this, new SuperListingControlPropertyNotFoundEventArgs(e.PropertyName, e.DataSourceObjectItem));
		}

		private void Base_ItemSelected(object sender, ASPNetPortal.UserControls.SuperListingControlItemSelectionEventArgs e)
		{
			if (_ItemSelected != null)
				_ItemSelected(this, new SuperListingControlItemSelectionEventArgs(e.PrimaryKeyValue, e.SelectedDataRow, e.DataSourceObjectItem, e.IsItemDeselected));
		}

		private void Base_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
		{
			if (_ItemDoubleClicked != null)
				_ItemDoubleClicked(this, new SuperListingControlItemEventArgs(e.PrimaryKeyValue, e.SelectedDataRow, e.DataSourceObjectItem));
		}

		/// <summary>
		/// Without a RebindSLC subscriber, DataSource is left as it was and nothing is bound.
		/// </summary>
		private void Rebind()
		{
			if (RebindSLC == null)
				return;
			DataSource = RebindSLC(this, EventArgs.Empty);
			DataBind();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Binding at load as well as at prerender means the listing holds data before the
			// postback events are raised.
			Rebind();
			base.OnLoad(e);
		}

		/// <summary>Lists the data as they are after the postback events (an owner's delete, new search).</summary>
		protected override void OnPreRender(EventArgs e)
		{
			Rebind();
			base.OnPreRender(e);
		}
	}
}
