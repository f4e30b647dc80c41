<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.WorkFlow.WFTemplateEdit" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<div class="Toolbar"><a class="CommandButton" href="<%= GoBackUri %>"><%= _["WF_TemplateList_Title"] %></a></div>
</form>
</body>
</html>
