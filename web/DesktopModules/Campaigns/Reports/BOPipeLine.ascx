<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.BOPipeLine" %>
<%-- the pipeline: each phase and the number of its opportunities, a bar of it (the code drew it in VML) --%>
<table class="Normal">
<% for (int i = 0; i < Data.Length; i++) { %>
<% if (i == 0) { %><tr><td><%= Server.HtmlEncode(Data[0].PhaseName_1) %></td><td><div style="background:#336699;height:12px;width:<%= MaxNumberOfOP > 0 ? 300 * Data[0].NumberOfBO_1 / MaxNumberOfOP : 0 %>px"></div></td><td><%= Data[0].NumberOfBO_1 %></td></tr><% } %>
<tr><td><%= Server.HtmlEncode(Data[i].PhaseName_2) %></td><td><div style="background:#336699;height:12px;width:<%= MaxNumberOfOP > 0 ? 300 * Data[i].NumberOfBO_2 / MaxNumberOfOP : 0 %>px"></div></td><td><%= Data[i].NumberOfBO_2 %></td></tr>
<% } %>
</table>
