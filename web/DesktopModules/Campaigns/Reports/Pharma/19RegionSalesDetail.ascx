<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma.RegionSalesDetail" %>
<span class="Normal"><asp:Label id="lblBrickName" runat="server" /> <b><asp:Label id="lblBrickText" runat="server" /></b></span>
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
