<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.Dependencies" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
	<script type="text/javascript" src="Dependencies.js"></script>
</head>
<body onload="Dependencies_Init()">
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<div class="Toolbar">
		<input type="text" id="DependenciesSearchKey" class="NormalTextBox" />
		<input type="button" class="CommandButton" value="&raquo;" onclick="Dependencies_Search()" />
		<input type="button" class="CommandButton" value="Excel" onclick="Dependencies_Export()" />
		<asp:Button id="ButtonImport" runat="server" CssClass="CommandButton" />
		<asp:HyperLink id="LinkBack" runat="server" CssClass="CommandButton" />
	</div>
	<table width="100%" class="Normal">
		<tr>
			<td valign="top" width="25%"><div class="SubHead">Firmy</div><table id="Dependencies_firms"></table></td>
			<td valign="top" width="25%"><div class="SubHead">Osoby</div><table id="Dependencies_persons"></table></td>
			<td valign="top" width="25%"><div class="SubHead">Aktivity</div><table id="Dependencies_activities"></table></td>
			<td valign="top" width="25%"><div class="SubHead">Obchodní případy</div><table id="Dependencies_businessOpportunities"></table></td>
		</tr>
	</table>
</form>
</body>
</html>
