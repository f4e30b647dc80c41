<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionNewBusinessOpportunity" %>
<span class="Normal"><asp:Label id="lblPeriod" runat="server" /> <asp:DropDownList id="ddlPeriod" runat="server" AutoPostBack="true" /></span>
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Literal id="litLegend" runat="server" />
