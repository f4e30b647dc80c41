namespace Dorledex.DesktopModules.CallCentrum
{
	using System;
	using System.Web.UI.WebControls;
	using global::CallCentrum.Services;

	/// <summary>
	/// The call-centre campaigns of one owner (Campaigns tab of the firm detail), closed ones too.
	/// </summary>
	public abstract class BaseCampaignListControl : ASPNetPortal.PortalModuleControl
	{
		protected DataGrid CampaignsGrid;

		private Guid idOwner = Guid.Empty;

		public Guid IdOwner
		{
			get { return idOwner; }
			set { idOwner = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!Visible || idOwner == Guid.Empty) return;

			CampaignsGrid.Columns[0].HeaderText = _["CC_BaseCampaignList_Name"];
			CampaignsGrid.DataSource = CampaignServices.GetCampaignsForOwner(idOwner, true);
			CampaignsGrid.DataBind();
		}
	}
}
