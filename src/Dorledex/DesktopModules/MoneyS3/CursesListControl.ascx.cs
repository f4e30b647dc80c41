namespace Dorledex.DesktopModules.MoneyS3
{
	using System;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	///		The courses the firm ordered (items of its orders imported from SIS).
	/// </summary>
	public class CursesListControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Courses;

		private Guid idFirm;

		public Guid IdFirm
		{
			get { return idFirm; }
			set { idFirm = value; }
		}

		public override void DataBind()
		{
			if (!Visible)
				return;
			// The stored procedure takes the firm id as its only parameter. SqlDataAdapter.Fill
			// opens a closed connection and closes it again afterwards.
			SqlDataAdapter da = new SqlDataAdapter("proc_INV_GetCoursesForFirm", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@id_Contact", SqlDbType.UniqueIdentifier).Value = IdFirm;
			DataTable courses = new DataTable();
			da.Fill(courses);
			Courses.DataSource = courses;
			Courses.DataBind();
			base.DataBind();
		}
	}
}
