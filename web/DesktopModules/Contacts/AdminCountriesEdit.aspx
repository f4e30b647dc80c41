<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AdminCountriesEdit" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="AdminCountriesEditControl" Src="~/DesktopModules/Contacts/AdminCountriesEditControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:AdminCountriesEditControl id="AdminCountriesEditControl" runat="server" />
</form>
</body>
</html>
