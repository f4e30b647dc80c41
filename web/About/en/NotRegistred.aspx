<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.About.en.NotRegistred" %>
<%@ Register TagPrefix="crm" TagName="AboutHeader" Src="~/AboutHeader.ascx" %>
<html>
<head>
	<title>About</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Image id="imgLogo" runat="server" /> <asp:Image id="imgManufacturerLogo" runat="server" />
	<crm:AboutHeader id="AboutHeader" runat="server" />
	<p class="Normal">This installation is not registered. Register it by entering a licence key.</p>
	<table class="Normal">
		<tr><td>Application:</td><td><asp:Label id="lblApplicationFullName" runat="server" /></td></tr>
		<tr><td>Web version:</td><td><asp:Label id="lblWWWVersion" runat="server" /></td></tr>
		<tr><td>Database version:</td><td><asp:Label id="lblDBVersion" runat="server" /></td></tr>
		<tr><td>Licensed to:</td><td><asp:Label id="lblAuthorizedUser" runat="server" /></td></tr>
		<tr><td>Licensed until:</td><td><asp:Label id="lblLicensedUntil" runat="server" /> <asp:Label id="lblLicenseExpired" runat="server" /></td></tr>
		<tr><td>Support until:</td><td><asp:Label id="lblSupportUntil" runat="server" /></td></tr>
		<tr><td>Licences (contacts):</td><td><asp:Label id="lblLicensesCount" runat="server" /></td></tr>
	</table>
	<p><asp:HyperLink id="hlAddLicense" runat="server" CssClass="CommandButton">Enter a licence</asp:HyperLink></p>
</form>
</body>
</html>
