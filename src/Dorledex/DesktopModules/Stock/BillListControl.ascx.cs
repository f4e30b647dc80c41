namespace Dorledex.DesktopModules.Stock
{
	using System;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	///		The firm's delivery bills. A bill is delivered to a person of the firm, so FirmHasPerson
	///		tells whether the firm can get one.
	/// </summary>
	public class BillListControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Bills;

		private Guid idFirm;
		private bool firmHasPerson;

		public Guid IdFirm
		{
			get { return idFirm; }
			set { idFirm = value; }
		}

		public bool FirmHasPerson
		{
			get { return firmHasPerson; }
			set { firmHasPerson = value; }
		}

		public override void DataBind()
		{
			if (!Visible)
				return;
			SqlDataAdapter da = new SqlDataAdapter("proc_STOCK_GetDeliveryBillsForCustomer", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@Customer", SqlDbType.UniqueIdentifier).Value = IdFirm;
			DataTable bills = new DataTable();
			da.Fill(bills);
			Bills.DataSource = bills;
			Bills.DataBind();
			base.DataBind();
		}
	}
}
