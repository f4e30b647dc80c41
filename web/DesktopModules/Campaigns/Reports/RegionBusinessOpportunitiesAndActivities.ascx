<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionBusinessOpportunitiesAndActivities" %>
<%@ Register TagPrefix="crm" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="crm" TagName="RegionCapture" Src="~/DesktopModules/Campaigns/Reports/RegionCapture.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="lblStage" runat="server" /></td><td><asp:DropDownList id="ddlStage" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblActivityType" runat="server" /></td><td><asp:DropDownList id="ddlActivityType" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblFrom" runat="server" /></td><td><crm:DaySelector id="dtFrom" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblTo" runat="server" /></td><td><crm:DaySelector id="dtTo" runat="server" /></td></tr>
</table>
<asp:Button id="btnSubmit" runat="server" CssClass="CommandButton" OnClick="btnSubmit_Click" />
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Literal id="litLegend" runat="server" />
<crm:RegionCapture id="regionCapture" runat="server" TargetID="mapDivBorder" />
