<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.AdminContactDivision" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="AdminContactDivisionControl" Src="~/DesktopModules/Contacts/AdminContactDivisionControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<h2 class="Head"><%= _["CONTACTS_AdminContactDivision_Title"] %></h2>
	<uc:AdminContactDivisionControl id="AdminContactDivisionControl" runat="server" TableName="CON_ContactDivision" />
</form>
</body>
</html>
