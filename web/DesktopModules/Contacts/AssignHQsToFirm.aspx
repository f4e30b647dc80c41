<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AssignHQsToFirm" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="Firms" Src="~/DesktopModules/Contacts/Firms.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:Button id="ButtonAssign" runat="server" CssClass="CommandButton" />
	<asp:Panel id="PanelForFirmWizzard" runat="server" Visible="false">
		<asp:Button id="ButtonPreviousStep" runat="server" CssClass="CommandButton" />
		<asp:Button id="ButtonFinish" runat="server" CssClass="CommandButton" />
	</asp:Panel>
	<uc:Firms id="AllHQs" runat="server" />
</form>
</body>
</html>
