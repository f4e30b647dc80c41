using System;
using System.Data;
using System.Web.UI.WebControls;

using ASPNetPortal.Components.WorkFlow.DataLayer;
using ASPNetPortal.Components.WorkFlow.Entities;

namespace Dorledex.DesktopModules.WorkFlow
{
	/// <summary>
	/// The workflow processes, each opening its state (WFState.aspx?Process=, WFStateControl).
	/// </summary>
	public class WFList : Dorledex.Portal
	{
		protected DataGrid GridProcesses;
		protected HyperLink LinkTemplates;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			DataTable processes = WFDataServices.GetWFProcs();
			// StateName is not among the data layer's columns. It is added and filled per row from
			// WFProc so the grid can bind it.
			processes.Columns.Add("StateName");
			foreach (DataRow row in processes.Rows)
				row["StateName"] = new WFProc(row).GetStateName();
			GridProcesses.DataSource = processes;
			GridProcesses.DataBind();
			LinkTemplates.Text = _["WF_TemplateList_Title"];
			LinkTemplates.NavigateUrl = "~/DesktopModules/WorkFlow/WFTemplateList.aspx";
		}
	}

	/// <summary>
	/// The workflow templates, each opening its edit page (WFTemplateEdit).
	/// </summary>
	public class WFTemplateList : Dorledex.Portal
	{
		protected DataGrid GridTemplates;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			GridTemplates.DataSource = WFDataServices.GetWFTempls();
			GridTemplates.DataBind();
		}
	}
}
