<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditPersonDetail" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="EditPersonDetailControl" Src="~/DesktopModules/Contacts/EditPersonDetailControl.ascx" %>
<html>
<head>
	<title id="title" runat="server">CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:EditPersonDetailControl id="EditPersonDetailControl" runat="server" />
</form>
</body>
</html>
