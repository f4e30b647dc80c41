<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ABRA.AllEmptyInvoices" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="abra" TagName="List" Src="~/DesktopModules/ABRA/AllEmptyInvoicesControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<abra:List id="List" runat="server" />
</form>
</body>
</html>
