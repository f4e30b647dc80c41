<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AssignFirmsToFirm" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="Firms" Src="~/DesktopModules/Contacts/Firms.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:Button id="ButtonAssign" runat="server" CssClass="CommandButton" />
	<cc:GoBackButtonControl id="GoBackButtonControl" runat="server" />
	<uc:Firms id="AllHQs" runat="server" />
</form>
</body>
</html>
