<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Omega.OmegaCreateInvoicing" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="OmegaCreateInvoicingControl" Src="~/DesktopModules/Omega/OmegaCreateInvoicingControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:OmegaCreateInvoicingControl id="OmegaCreateInvoicingControl1" runat="server" />
</form>
</body>
</html>
