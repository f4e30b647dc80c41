namespace ASPNetPortal.DesktopModules.Service
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Ixleria.Torlafen.Activities.Shared;

	/// <summary>
	///		The contact's service resources (the equipment the service looks after).
	/// </summary>
	public class ResourceListControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Resources;

		private NullableGuid idContact = NullableGuid.Null;

		public NullableGuid IdContact
		{
			get { return idContact; }
			set { idContact = value; }
		}

		public override void DataBind()
		{
			// A hidden control, or one without a contact, reads nothing. Its child controls are
			// not bound either, because base.DataBind is skipped.
			if (!Visible || IdContact.IsNull)
				return;
			SqlDataAdapter da = new SqlDataAdapter("proc_SRV_GetResourcesForContact", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@IdContact", SqlDbType.UniqueIdentifier).Value = IdContact.ToGuid();
			DataTable resources = new DataTable();
			da.Fill(resources);
			Resources.DataSource = resources;
			Resources.DataBind();
			base.DataBind();
		}
	}
}
