<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.Pharma.RegionVisitsDetail" %>
<table id="Table1" runat="server" class="Normal">
	<tr><td><asp:Label id="lblReprezentants" runat="server" /></td><td><asp:DropDownList id="ddlReprezentants" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblYear" runat="server" /></td><td><asp:DropDownList id="ddlYear" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblMonth" runat="server" /></td><td><asp:DropDownList id="ddlMonth" runat="server" /></td></tr>
	<tr><td><asp:Label id="lblExclude" runat="server" /></td><td><asp:DropDownList id="ddlExclude" runat="server" /></td></tr>
</table>
<asp:Button id="btnShow" runat="server" CssClass="CommandButton" />
<table id="table" runat="server" class="Normal">
	<tr><td><asp:Label id="lblReprezentantsValue" runat="server" /></td><td><asp:Label id="lblYearValue" runat="server" /> / <asp:Label id="lblMonthValue" runat="server" /></td><td><asp:Label id="lblExcludeValue" runat="server" /></td></tr>
	<tr id="trData" runat="server"><td colspan="3"><table class="Normal"><tr><td style="background:#ffffff">&nbsp;&nbsp;</td><td><asp:Label id="lblL0" runat="server" /></td><td style="background:#ffcccc">&nbsp;&nbsp;</td><td><asp:Label id="lblL1" runat="server" /></td><td style="background:#ff9999">&nbsp;&nbsp;</td><td><asp:Label id="lblL2" runat="server" /></td><td style="background:#ff6666">&nbsp;&nbsp;</td><td><asp:Label id="lblL3" runat="server" /></td><td style="background:#ff3333">&nbsp;&nbsp;</td><td><asp:Label id="lblL4" runat="server" /></td></tr></table></td></tr>
	<tr id="trNoData" runat="server"><td colspan="3"><asp:Label id="lblNoData" runat="server" /></td></tr>
</table>
<div id="mapDivBorder" runat="server"><asp:Literal id="mapDiv" runat="server" /></div>
<asp:Label id="lblLog" runat="server" />
