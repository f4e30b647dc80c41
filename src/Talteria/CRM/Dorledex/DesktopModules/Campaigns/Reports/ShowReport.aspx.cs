namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// The report list and the host of a report: with ?IdReport= the page runs that report, the control at
	/// the report's Path (a report page is opened instead); without it, the active reports, each a link
	/// to the page with its IdReport.
	/// </summary>
	public class ShowReport : global::Dorledex.Portal
	{
		protected Repeater ReportList;
		protected Label ReportName;
		protected PlaceHolder ReportHolder;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			string idReport = Request.QueryString["IdReport"];
			if (idReport == null)
			{
				ReportList.DataSource = global::Campaigns.Services.ReportServices.GetActiveReports();
				ReportList.DataBind();
				return;
			}
			global::Campaigns.Entities.Report report = global::Campaigns.Services.ReportServices.GetReportById(int.Parse(idReport));
			if (report.Path.EndsWith(".aspx"))
			{
				Response.Redirect(report.Path);
				return;
			}
			ReportName.Text = report.Name;
			Control control = LoadControl(report.Path);
			control.ID = "Report";
			if (control is TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.VMLReport)
				((TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.VMLReport)control).Report = report;
			ReportHolder.Controls.Add(control);
		}
	}
}
