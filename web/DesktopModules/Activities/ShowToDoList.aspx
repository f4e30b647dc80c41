<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.PortalNoCRM" %>
<%@ Register TagPrefix="crm" TagName="ToDoList" Src="~/DesktopModules/Activities/ToDoList.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<crm:ToDoList id="ToDoList" runat="server" />
</form>
</body>
</html>
