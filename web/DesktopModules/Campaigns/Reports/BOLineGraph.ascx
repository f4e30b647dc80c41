<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.BOLineGraph" %>
<%-- the opportunities closed (up to now) and expected to close (from now) in the months around this one, a bar a month (the code drew it in VML) --%>
<table class="Normal">
<% foreach (global::Campaigns.Entities.PartOfBOLineGraph month in Data) { %>
<tr><td><%= month.Month %></td><td><div style="background:#336699;height:12px;width:<%= MaxSummary > 0 ? (int)(300 * month.Summary / MaxSummary) : 0 %>px"></div></td><td><%= month.Summary.ToString("#,0") %></td></tr>
<% } %>
</table>
