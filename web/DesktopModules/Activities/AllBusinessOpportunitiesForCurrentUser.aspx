<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.AllBusinessOpportunitiesForCurrentUser" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="act" TagName="List" Src="~/DesktopModules/Activities/AllBusinessOpportunitiesForCurrentUser.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<act:List id="List" runat="server" />
</form>
</body>
</html>
