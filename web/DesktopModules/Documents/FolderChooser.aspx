<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.FolderChooser" %>
<html>
<head><title>Složka</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Normal">
	<tr><td><%= ASPNetPortal._.__["DOCUMENTS_FolderChooser_Name"] %></td><td><asp:TextBox id="FolderName" runat="server" CssClass="NormalTextBox" MaxLength="50" /></td></tr>
	<tr><td><%= ASPNetPortal._.__["DOCUMENTS_FolderChooser_Description"] %></td><td><asp:TextBox id="FolderDescription" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" Columns="60" Rows="10" /></td></tr>
	<tr><td></td><td><asp:Button id="SaveButton" runat="server" CssClass="CommandButton" Text="OK" /></td></tr>
	<tr><td><%= ASPNetPortal._.__["DOCUMENTS_FolderChooser_NewFolder"] %></td><td><asp:TextBox id="NewFolderName" runat="server" CssClass="NormalTextBox" MaxLength="50" /> <asp:Button id="CreateButton" runat="server" CssClass="CommandButton" Text="+" /></td></tr>
</table>
<asp:Label id="Message" runat="server" CssClass="NormalRed" />
</form>
</body>
</html>
