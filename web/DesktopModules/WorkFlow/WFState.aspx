<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.Portal" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="WFStateControl" Src="~/DesktopModules/WorkFlow/WFStateControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:WFStateControl id="WFStateControl" runat="server" />
</form>
</body>
</html>
