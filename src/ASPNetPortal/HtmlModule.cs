using System;
using System.Data.SqlClient;
using System.Web.UI;

namespace ASPNetPortal
{
	/// <summary>
	/// The "Html Document" module: shows the module's HTML text in the session's culture.
	/// </summary>
	public class HtmlModule : PortalModuleControl
	{
		protected System.Web.UI.HtmlControls.HtmlTableCell HtmlHolder;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SqlDataReader dr = new HtmlTextDB().GetHtmlText(ModuleId);
			string html = "";
			if (dr.Read())
				html = "" + dr["DesktopHtml"];
			dr.Close();
			if (HtmlHolder != null)
				HtmlHolder.Controls.Add(new LiteralControl(html));
			else
				Controls.Add(new LiteralControl(html));
		}
	}
}
