<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.TargetingQuarter" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="pharma" TagName="TargetingQuarter" Src="~/DesktopModules/Pharma/TargetingQuarterControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<pharma:TargetingQuarter id="Targeting" runat="server" />
</form>
</body>
</html>
