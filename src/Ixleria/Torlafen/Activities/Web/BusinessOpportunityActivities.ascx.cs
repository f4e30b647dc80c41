namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using Ixleria.Torlafen.Activities.DataLayer;
	using Ixleria.Torlafen.Activities.Services;

	/// <summary>
	/// The activities of one business opportunity (Activities tab of its detail), listed in
	/// BaseActivityList; read-only when not Editable.
	/// </summary>
	public abstract class BusinessOpportunityActivities : ActivityBaseWebUserControl
	{
		public ActivityBaseList BaseActivityList;
		public BusinessOpportunityDetail BusinessOpportunityDetailContainer = null;

		private bool editable = true;
		private int idBusinessOpportunity = -1;

		public bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}

		public int IdBusinessOpportunity
		{
			get { return idBusinessOpportunity; }
			set { idBusinessOpportunity = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Bound at PreRender, so an id or visibility the host sets during Load is used. An id
			// of 0 or less (the default -1) means none.
			if (idBusinessOpportunity > 0 && Visible)
			{
				BaseActivityList.DataSource = ActivityServices.ActivitiesFromTable(ActivityDataServices.ListActivitiesForBusinessOpportunity(idBusinessOpportunity));
				BaseActivityList.DataBind();
			}
			// Applied whether or not the list was bound.
			BaseActivityList.Enabled = Editable;
		}
	}
}
