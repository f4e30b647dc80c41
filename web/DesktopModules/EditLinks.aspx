<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.EditLinks" %>
<html>
<head><title>Odkaz</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Normal">
	<tr><td>Název</td><td><asp:TextBox id="TitleField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Adresa</td><td><asp:TextBox id="UrlField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Popis</td><td><asp:TextBox id="DescriptionField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Pořadí</td><td><asp:TextBox id="ViewOrderField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Okno</td><td><asp:DropDownList id="TargetField" runat="server" /></td></tr>
	<tr><td>Uživatel</td><td><asp:TextBox id="UserNameField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Heslo</td><td><asp:TextBox id="UserPasswordField" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="updateButton" runat="server" Text="Uložit" CssClass="CommandButton" />
<asp:Button id="deleteButton" runat="server" Text="Smazat" CssClass="CommandButton" />
<asp:LinkButton id="cancelButton" runat="server" CssClass="CommandButton">Zpět</asp:LinkButton>
</form>
</body>
</html>
