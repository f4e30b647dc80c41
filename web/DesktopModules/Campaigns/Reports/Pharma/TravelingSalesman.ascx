<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma.TravelingSalesman" %>
<%@ Register TagPrefix="crm" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="crm" TagName="RegionCapture" Src="~/DesktopModules/Campaigns/Reports/RegionCapture.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="lblRepresentative" runat="server" /></td><td><asp:DropDownList id="ddlRepresentative" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblDate" runat="server" /></td><td><crm:DaySelector id="dtDate" runat="server" /></td></tr>
</table>
<asp:Button id="btnSubmit" runat="server" CssClass="CommandButton" OnClick="btnSubmit_Click" />
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Literal id="litLegend" runat="server" />
<crm:RegionCapture id="regionCapture" runat="server" TargetID="mapDivBorder" />
