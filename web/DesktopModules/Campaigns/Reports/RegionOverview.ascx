<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionOverview" %>
<asp:Literal id="mapDiv" runat="server" />
