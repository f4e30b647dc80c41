namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using Ixleria.Torlafen.Activities.Services;

	/// <summary>
	/// The activities of one person (Activities tab of the person detail), listed in
	/// BaseActivityList; read-only when not Editable.
	/// </summary>
	public abstract class ActivitiesForPerson : ActivityBaseWebUserControl
	{
		public ActivityBaseList BaseActivityList;

		private bool editable = true;
		private Guid idPerson = Guid.Empty;

		public bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}

		public Guid IdPerson
		{
			get { return idPerson; }
			set { idPerson = value; }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Guid.Empty means no person. The list then stays unbound, as it does while the
			// control is hidden.
			if (idPerson == Guid.Empty || !Visible) return;

			BaseActivityList.DataSource = ActivityServices.ListActivitiesWithContactPerson(idPerson);
			BaseActivityList.DataBind();
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Applied at PreRender, so an Editable set after Load still counts.
			BaseActivityList.Enabled = Editable;
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new System.EventHandler(this.Page_Load);
			base.OnInit(e);
		}
	}
}
