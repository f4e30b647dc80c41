<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditFirmDetail" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="EditFirmDetailControl" Src="~/DesktopModules/Contacts/EditFirmDetailControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:Label id="LabelStep" runat="server" CssClass="Head" />
	<uc:EditFirmDetailControl id="EditFirmDetailControl" runat="server" />
</form>
</body>
</html>
