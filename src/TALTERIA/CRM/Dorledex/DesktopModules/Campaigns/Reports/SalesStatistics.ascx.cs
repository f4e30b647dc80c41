namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Sales statistics of one contact (Sales statistics tab of the firm detail, pharma): the
	/// count and total sold per product.
	/// </summary>
	public abstract class SalesStatistics : ASPNetPortal.PortalModuleControl
	{
		protected DataGrid SalesGrid;

		private string contactId = null;

		public string ContactId
		{
			get { return contactId; }
			set { contactId = value; }
		}

		/// <summary>
		/// The grid lists the count and total sold per product for ContactId.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Nothing loads while hidden or before ContactId is set. base.OnPreRender has already
			// run either way.
			if (!Visible || contactId == null) return;

			SalesGrid.Columns[0].HeaderText = _["REPORTS_SalesStatistics_Product"];
			SalesGrid.Columns[1].HeaderText = _["REPORTS_SalesStatistics_Count"];
			SalesGrid.Columns[2].HeaderText = _["REPORTS_SalesStatistics_Total"];
			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				// Fill opens and closes the connection itself, so no Open call is needed.
				SqlDataAdapter adapter = new SqlDataAdapter("proc_PHARMA_GetSalesForContact", conn);
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				// ContactId must be a Guid string; anything else makes the Guid constructor throw.
				adapter.SelectCommand.Parameters.Add("@ContactId", SqlDbType.UniqueIdentifier).Value = new Guid(contactId);
				DataTable sales = new DataTable();
				adapter.Fill(sales);
				SalesGrid.DataSource = sales;
				SalesGrid.DataBind();
			}
		}
	}
}
