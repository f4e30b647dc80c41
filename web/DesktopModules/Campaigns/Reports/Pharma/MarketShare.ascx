<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma.MarketShare" %>
<%@ Register TagPrefix="crm" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="crm" TagName="RegionCapture" Src="~/DesktopModules/Campaigns/Reports/RegionCapture.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="crm" TagName="YearMonthCombo" Src="~/Components/UserControls/YearMonthCombo.ascx" %>
<%-- the combos find their lists (the portal's DropDownList) by their path from the page (the report host's control is "Report") --%>
<crm:YearMonthCombo id="ymcFrom" runat="server" YearComboID="Report$ddlFromYear" MonthComboID="Report$ddlFromMonth" />
<crm:YearMonthCombo id="ymcTo" runat="server" YearComboID="Report$ddlToYear" MonthComboID="Report$ddlToMonth" />
<table class="Normal">
	<tr><td><asp:Label id="lblProduct" runat="server" /></td><td><asp:DropDownList id="ddlProduct" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblPeriod" runat="server" /></td><td><asp:DropDownList id="ddlPeriod" runat="server" /></td></tr>
</table>
<div id="period" runat="server" class="Normal">
	<asp:Label id="lblFrom" runat="server" /> <cc:DropDownList id="ddlFromYear" runat="server" /> <cc:DropDownList id="ddlFromMonth" runat="server" />
	<asp:Label id="lblTo" runat="server" /> <cc:DropDownList id="ddlToYear" runat="server" /> <cc:DropDownList id="ddlToMonth" runat="server" />
</div>
<asp:Button id="btnSubmit" runat="server" CssClass="CommandButton" OnClick="btnSubmit_Click" />
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Literal id="litLegend" runat="server" />
<crm:RegionCapture id="regionCapture" runat="server" TargetID="mapDivBorder" />
