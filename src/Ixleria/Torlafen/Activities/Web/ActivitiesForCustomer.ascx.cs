namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using Ixleria.Torlafen.Activities.Services;

	/// <summary>
	/// The activities of one customer (Activities tab of the firm detail), listed in
	/// CustomerActivityList1; read-only when not Editable.
	/// </summary>
	public abstract class ActivitiesForCustomer : ActivityBaseWebUserControl
	{
		public ActivityBaseList CustomerActivityList1;
		public ASPNetPortal.DesktopModules.Contacts.FirmDetail FirmDetailContainer = null;

		private bool editable = true;
		private string customerId = null;

		public bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}

		public string CustomerId
		{
			get { return customerId; }
			set
			{
				// A null or malformed id throws IncorrectParameterException and the previous id
				// stays. Only a value Guid accepts is kept.
				try
				{
					new Guid(value);
					customerId = value;
				}
				catch
				{
					throw new TALTERIA.CRM.Core.Exceptions.Activities.IncorrectParameterException("CustomerId");
				}
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a customer id, or while hidden, the list stays unbound.
			if (customerId == null || !Visible) return;

			CustomerActivityList1.DataSource = ActivityServices.ListActivitiesWithCustomer(new Guid(customerId));
			CustomerActivityList1.DataBind();
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Applied at PreRender, so an Editable set by the host after Load still counts.
			CustomerActivityList1.Enabled = Editable;
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new System.EventHandler(this.Page_Load);
			base.OnInit(e);
		}
	}
}
