<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma.RegionVisitsAndSaleDetail" %>
<table class="Normal">
	<tr><td><asp:Label id="lblReprezentants" runat="server" /></td><td><asp:DropDownList id="ddlReprezentants" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblProducts" runat="server" /></td><td><asp:DropDownList id="ddlProducts" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblYear" runat="server" /></td><td><asp:DropDownList id="ddlYear" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblMonth" runat="server" /></td><td><asp:DropDownList id="ddlMonth" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblExclude" runat="server" /></td><td><asp:DropDownList id="ddlExclude" runat="server" /></td></tr>
</table>
<asp:Button id="btnShow" runat="server" CssClass="CommandButton" />
<asp:Label id="lblNoData" runat="server" Visible="false" />
<asp:Literal id="mapDiv" runat="server" />
