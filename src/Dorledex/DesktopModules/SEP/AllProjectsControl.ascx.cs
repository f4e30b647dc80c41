namespace Dorledex.DesktopModules.SEP
{
	using System;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	///		All projects (SEP) of the firm of the page's query.
	/// </summary>
	public class AllProjectsControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Projects;

		public override void DataBind()
		{
			string idFirm = Request.Params[ASPNetPortal.DesktopModules.Contacts.FirmDetail.Id_ContactSettingKey];
			// Nothing is bound while the control is hidden or the query's firm key is not a GUID.
			if (!Visible || !ASPNetPortal.Functions.IsConvertibleToGuid(idFirm))
				return;
			SqlDataAdapter da = new SqlDataAdapter("proc_SEP_GetProjectsForFirm", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@IdCustomer", SqlDbType.UniqueIdentifier).Value = new Guid(idFirm);
			DataTable projects = new DataTable();
			da.Fill(projects);
			Projects.DataSource = projects;
			Projects.DataBind();
			base.DataBind();
		}
	}
}
