<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.AdminContactDepartment" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="AdminContactDepartmentControl" Src="~/DesktopModules/Contacts/AdminContactDepartmentControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<h2 class="Head"><%= _["CONTACTS_AdminContactDepartment_Title"] %></h2>
	<uc:AdminContactDepartmentControl id="AdminContactDepartmentControl" runat="server" TableName="CON_ContactDepartment" />
</form>
</body>
</html>
