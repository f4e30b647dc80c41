<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Admin.ModuleChooserFromSiteMap" %>
<%@ Register TagPrefix="crm" TagName="Menu" Src="~/DesktopModules/MenuRENDABEX.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body id="HTMLBody" runat="server">
<form id="Form1" method="post" runat="server">
<table class="Normal" width="100%">
	<tr id="SelectorRow" runat="server"><td><asp:CheckBox id="ShowModulesList" runat="server" AutoPostBack="true" Text="Zobrazit moduly" /></td></tr>
	<tr><td><crm:Menu id="SiteMapChooser" runat="server" MenuType="PortalChooser" /></td></tr>
</table>
</form>
</body>
</html>
