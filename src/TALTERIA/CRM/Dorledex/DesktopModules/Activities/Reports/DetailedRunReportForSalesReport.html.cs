/*
 * Streams the result of an SQL query kept in session to the browser as CSV. The SqlQueryId request
 * value names a session key, and the Sql property looks it up. OnInit runs that query into a
 * DataTable, replaces the response with CSV headers and hands the table to the CSV writer. If no
 * query text is found, OnInit throws instead.
 */
using Coral;
using System;
using System.Data;
using TALTERIA.CRM.Campaigns.Data;
using TALTERIA.CRM.Core;
using TALTERIA.CRM.Core.Data;
using TALTERIA.CRM.Core.Domain;
using TALTERIA.CRM.Core.Domain.Coordinates;
using TALTERIA.CRM.Core.Profile;
using TALTERIA.CRM.Coral.Components.UserControls.FilterCreators;
using TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.CreateCampaign.Schedule;
using TALTERIA.CRM.Desktops.Activities.Reports;
using TALTERIA.CRM.Documents.Data;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Activities.Reports
{
    public class GetCSVData : System.Web.UI.Page
    {
        private string Sql
        {
            get
            {
                string sql = string.Empty;
                // All three checks must pass, otherwise an empty string comes back, which OnInit
                // treats as no query.
                if (this.Request["SqlQueryId"] != null && this.Request["SqlQueryId"].Length > 0 && Session[this.Request["SqlQueryId"]] != null)
                {
                    sql = Session[this.Request["SqlQueryId"]].ToString();
                }
                return sql;
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            if (Sql != String.Empty)
            {
                // SqlDataAdapter.Fill opens and closes the connection itself when it starts
                // closed, so no explicit Open is needed.
                string connStr = ASPNetPortal.Functions.GetStringFromAppSettings("ConnectionString");
                System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connStr);
                System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(Sql, conn);
                System.Data.DataTable dt = new System.Data.DataTable();
                adapter.Fill(dt);

                // Clearing and buffering discard any page output, so only the CSV written to
                // Response.Output reaches the client.
                Response.Clear();
                Response.Buffer = true;
                Response.ContentType = "text/csv";
                Response.AddHeader("Content-Disposition", "inline;filename=Data.csv");
                Response.Charset = "";
                this.EnableViewState = false;
                Talteria.CRM.Core.Services.DataTableHelper.ProduceCSV(dt, Response.Output, true);
            }
            else
                throw new System.ApplicationException("Nebyl nadefinován sql dotaz (SqlQueryId).");
        }
    }
}
