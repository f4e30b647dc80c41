<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.EditMenuNode" %>
<html>
<head><title>Položka menu</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Normal">
	<tr><td>Název</td><td><asp:TextBox id="NameField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Adresa</td><td><asp:TextBox id="UrlField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Stránka (TabID)</td><td><asp:TextBox id="TabIdField" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="updateButton" runat="server" Text="Uložit" CssClass="CommandButton" />
<asp:Button id="deleteButton" runat="server" Text="Smazat" CssClass="CommandButton" />
<asp:LinkButton id="cancelButton" runat="server" CssClass="CommandButton">Zpět</asp:LinkButton>
</form>
</body>
</html>
