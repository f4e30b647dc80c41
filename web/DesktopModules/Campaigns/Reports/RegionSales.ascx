<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionSales" %>
<%@ Register TagPrefix="crm" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="crm" TagName="RegionCapture" Src="~/DesktopModules/Campaigns/Reports/RegionCapture.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="lblProduct" runat="server" /></td><td><asp:DropDownList id="ddlProduct" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblDistributor" runat="server" /></td><td><asp:DropDownList id="ddlDistributor" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblFrom" runat="server" /></td><td><crm:DaySelector id="dtFrom" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblTo" runat="server" /></td><td><crm:DaySelector id="dtTo" runat="server" /></td></tr>
</table>
<asp:Button id="btnSubmit" runat="server" CssClass="CommandButton" OnClick="btnSubmit_Click" />
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Literal id="litLegend" runat="server" />
<crm:RegionCapture id="regionCapture" runat="server" TargetID="mapDivBorder" />
