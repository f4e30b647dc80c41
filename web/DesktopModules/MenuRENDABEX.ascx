<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.MenuRENDABEX" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<portal:Title id="Title1" runat="server" />
<asp:Label id="labelFirstLevel" runat="server" Visible="false" Text="font-weight:bold;color:#003366;" style="font-weight:bold;color:#003366;" />
<asp:Label id="labelFirstLevelExpanded" runat="server" Visible="false" Text="font-weight:bold;color:#990000;" style="font-weight:bold;color:#990000;" />
<asp:Label id="labelSecondLevel" runat="server" Visible="false" Text="color:#003366;" style="color:#003366;" />
<asp:Label id="labelSecondLevelExpanded" runat="server" Visible="false" Text="color:#990000;" style="color:#990000;" />
<asp:Label id="labelClicableStyle" runat="server" Visible="false" style="cursor:hand;" />
<asp:Label id="labelFirstHole" runat="server" Visible="false" style="height:4px;" />
<asp:Label id="labelTopMargin" runat="server" Visible="false" style="height:2px;" />
<asp:Label id="labelNonClicableStyle" runat="server" Visible="false" style="cursor:default;" />
<asp:Label id="labelImageHole" runat="server" Visible="false" Text="text-decoration:none;" />
<table id="Warning" runat="server" visible="false"><tr><td class="Normal">Menu není přiřazeno.</td></tr></table>
<table cellspacing="0" cellpadding="0" border="0">
	<tr><td id="leftSpacer" runat="server" style="width:4px"></td>
	<td><table id="menuTable" runat="server" cellspacing="0" cellpadding="0" border="0"></table>
	<ie:TreeView id="TreeView" runat="server" />
	<asp:LinkButton id="AddNodeToTreeViewButton" runat="server" CssClass="CommandButton" Visible="false">Přidat položku</asp:LinkButton>
	<asp:HyperLink id="NewMenu" runat="server" Visible="false" /></td></tr>
</table>
