<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.SEP.ProjectDetail" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProjectDetailControl" Src="~/DesktopModules/SEP/ProjectDetailControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:ProjectDetailControl id="Detail" runat="server" />
</form>
</body>
</html>
