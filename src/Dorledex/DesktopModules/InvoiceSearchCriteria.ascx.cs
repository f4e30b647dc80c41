namespace Dorledex.DesktopModules
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.Support;

	/// <summary>
	///		Date range of an invoice list (from / to) with a search button.
	/// </summary>
	public class InvoiceSearchCriteria : System.Web.UI.UserControl
	{
		protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorFrom;
		protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorTo;
		protected Button ButtonSearch;

		public event EventHandler SearchClick;

		/// <summary>
		/// The range lives only in the day selectors, which are read and written directly.
		/// </summary>
		public NullableDateTime SearchFrom
		{
			get { return DaySelectorFrom.SelectedDate; }
			set { DaySelectorFrom.SelectedDate = value; }
		}

		public NullableDateTime SearchTo
		{
			get { return DaySelectorTo.SelectedDate; }
			set { DaySelectorTo.SelectedDate = value; }
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSearch.Click += new EventHandler(ButtonSearch_Click);
			base.OnInit(e);
		}

		/// <summary>
		/// Raised only when someone subscribes, with this control as sender and the button's event
		/// arguments.
		/// </summary>
		private void ButtonSearch_Click(object sender, EventArgs e)
		{
			if (SearchClick != null)
				SearchClick(this, e);
		}
	}
}
