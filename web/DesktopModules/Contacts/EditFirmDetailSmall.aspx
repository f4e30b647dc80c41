<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditFirmDetail" %>
<%@ Register TagPrefix="uc" TagName="EditFirmDetailSmallControl" Src="~/DesktopModules/Contacts/EditFirmDetailSmallControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="LabelStep" runat="server" CssClass="Head" />
	<uc:EditFirmDetailSmallControl id="EditFirmDetailControl" runat="server" />
</form>
</body>
</html>
