<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.PrintSLC" %>
<html>
<head><title>Print</title></head>
<body onload="window.print();">
<% if (DataSource != null && Columns != null) { %>
<table border="1" cellspacing="0" cellpadding="2">
	<tr>
	<% foreach (TALTERIA.CRM.Dorledex.DesktopModules.MyColumn column in MyColumns) if (column.Visible) { %>
		<th><%= Server.HtmlEncode(column.HeaderText) %></th>
	<% } %>
	</tr>
	<% foreach (System.Data.DataRow row in DataSource.Rows) { %>
	<tr>
		<% foreach (TALTERIA.CRM.Dorledex.DesktopModules.MyColumn column in MyColumns) if (column.Visible) { %>
		<td><%= Server.HtmlEncode(row.Table.Columns.Contains(column.DataField) && !(row[column.DataField] is System.Web.UI.Control) ? (column.DataFormatString.Length > 0 ? string.Format(column.DataFormatString, row[column.DataField]) : Convert.ToString(row[column.DataField])) : string.Empty) %></td>
		<% } %>
	</tr>
	<% } %>
</table>
<% } %>
</body>
</html>
