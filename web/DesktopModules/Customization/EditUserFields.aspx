<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Customization.EditUserFields" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserFieldsLoaderControl" Src="~/DesktopModules/Customization/UserFieldsLoaderControl.ascx" %>
<html>
<head>
	<title id="title" runat="server">CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:UserFieldsLoaderControl id="UserFieldsLoader" runat="server" />
	<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
	<asp:Button id="ButtonCancel" runat="server" CssClass="CommandButton" CausesValidation="false" />
</form>
</body>
</html>
