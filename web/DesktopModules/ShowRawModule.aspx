<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ShowRawModule" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%" cellspacing="0" cellpadding="4">
	<tr><td id="ModuleHeader" runat="server"></td></tr>
	<tr><td id="Content" runat="server" valign="top"></td></tr>
</table>
<asp:Table runat="server" CssClass="Normal">
	<asp:TableRow id="TableRowModuleNotFound" runat="server" Visible="false"><asp:TableCell>Modul nebyl nalezen.</asp:TableCell></asp:TableRow>
	<asp:TableRow id="AccessDenied" runat="server" Visible="false"><asp:TableCell><%= _["PORTAL_AccessDeniedText"] %></asp:TableCell></asp:TableRow>
</asp:Table>
</form>
</body>
</html>
