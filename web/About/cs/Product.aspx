<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.About.cs.Product" %>
<%@ Register TagPrefix="crm" TagName="AboutHeader" Src="~/AboutHeader.ascx" %>
<html>
<head>
	<title>O aplikaci</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Image id="imgLogo" runat="server" /> <asp:Image id="imgManufacturerLogo" runat="server" />
	<crm:AboutHeader id="AboutHeader" runat="server" />
	<h2 class="Head"><asp:Label id="lblProductName" runat="server" /></h2>
	<table class="Normal">
		<tr><td>Aplikace:</td><td><asp:Label id="lblApplicationFullName" runat="server" /></td></tr>
		<tr><td>Verze webu:</td><td><asp:Label id="lblWWWVersion" runat="server" /></td></tr>
		<tr><td>Verze databáze:</td><td><asp:Label id="lblDBVersion" runat="server" /></td></tr>
		<tr><td>Licencováno pro:</td><td><asp:Label id="lblAuthorizedUser" runat="server" /></td></tr>
		<tr><td>Licence platí do:</td><td><asp:Label id="lblLicensedUntil" runat="server" /> <asp:Label id="lblLicenseExpired" runat="server" /></td></tr>
		<tr><td>Podpora do:</td><td><asp:Label id="lblSupportUntil" runat="server" /></td></tr>
		<tr><td>Počet licencí (kontakty):</td><td><asp:Label id="lblLicensesCount" runat="server" /></td></tr>
	</table>
	<p><asp:HyperLink id="hlAddLicense" runat="server" CssClass="CommandButton">Zadat licenci</asp:HyperLink></p>
</form>
</body>
</html>
