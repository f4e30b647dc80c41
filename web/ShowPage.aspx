<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.ShowPage1" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:Table id="mainTable" runat="server" Width="100%" CellPadding="0" CellSpacing="0">
	<asp:TableRow><asp:TableCell>
	<table width="100%" cellspacing="0" cellpadding="0" runat="server">
		<tr><td id="Layouts" runat="server" valign="top">
			<table id="Layout1" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="ContentPane1" runat="server" width="100%" valign="top"></td></tr>
			</table>
			<table id="Layout2" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="TopPane2" runat="server" colspan="1" valign="top"></td></tr>
				<tr><td id="BottomPane2" runat="server" colspan="1" valign="top"></td></tr>
			</table>
			<table id="Layout3" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="LeftPane3" runat="server" width="50%" valign="top"></td><td id="RightPane3" runat="server" width="50%" valign="top"></td></tr>
			</table>
			<table id="Layout4" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="LeftPane4" runat="server" width="25%" valign="top"></td><td id="ContentPane4" runat="server" width="50%" valign="top"></td><td id="RightPane4" runat="server" width="25%" valign="top"></td></tr>
				<tr><td id="BottomPane4" runat="server" colspan="3" valign="top"></td></tr>
			</table>
			<table id="Layout5" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="LeftPane5" runat="server" width="30%" valign="top"></td><td id="ContentPane5" runat="server" width="70%" valign="top"></td></tr>
			</table>
			<table id="Layout6" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="TopPane6" runat="server" colspan="2" valign="top"></td></tr>
				<tr><td id="LeftPane6" runat="server" width="50%" valign="top"></td><td id="RightPane6" runat="server" width="50%" valign="top"></td></tr>
			</table>
			<table id="Layout7" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="LeftPane7" runat="server" width="50%" valign="top"></td><td id="RightPane7" runat="server" width="50%" valign="top"></td></tr>
				<tr><td id="BottomPane7" runat="server" colspan="2" valign="top"></td></tr>
			</table>
			<table id="Layout8" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="TopPane8" runat="server" colspan="1" valign="top"></td></tr>
				<tr><td id="ContentPane8" runat="server" width="100%" valign="top"></td></tr>
				<tr><td id="BottomPane8" runat="server" colspan="1" valign="top"></td></tr>
			</table>
			<table id="Layout9" runat="server" width="100%" cellspacing="0" cellpadding="4">
				<tr><td id="LeftPane9" runat="server" width="25%" valign="top"></td><td id="ContentPane9" runat="server" width="50%" valign="top"></td><td id="RightPane9" runat="server" width="25%" valign="top"></td></tr>
			</table>
			<div id="NoneModuleShowed" runat="server" visible="false" class="Normal"><%= _["PORTAL_NoneModuleShowed"] %></div>
		</td></tr>
	</table>
	</asp:TableCell></asp:TableRow>
	</asp:Table>
</form>
</body>
</html>
