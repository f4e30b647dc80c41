<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma.VisitCompare" %>
<%@ Register TagPrefix="crm" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="crm" TagName="RegionCapture" Src="~/DesktopModules/Campaigns/Reports/RegionCapture.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="lblRepresentative" runat="server" /></td><td><asp:DropDownList id="ddlRepresentative" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblPeriod" runat="server" /></td><td><asp:DropDownList id="ddlPeriod" runat="server" /></td></tr>
</table>
<div id="period" runat="server" class="Normal">
	<asp:Label id="lblFrom" runat="server" /> <crm:DaySelector id="dtFrom" runat="server" /> <asp:Label id="lblTo" runat="server" /> <crm:DaySelector id="dtTo" runat="server" />
</div>
<asp:Button id="btnSubmit" runat="server" CssClass="CommandButton" OnClick="btnSubmit_Click" />
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Literal id="litLegend" runat="server" />
<crm:RegionCapture id="regionCapture" runat="server" TargetID="mapDivBorder" />
