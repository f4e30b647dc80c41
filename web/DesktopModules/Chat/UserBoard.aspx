<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Chat.UserBoard" %>
<%@ Register TagPrefix="ajax" Namespace="MagicAjax.UI.Controls" Assembly="MagicAjax" %>
<html>
<head>
	<title>Chat</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<ajax:AjaxPanel id="AjaxPanelUsers" runat="server"><div id="DivUsers" runat="server" class="Normal"></div></ajax:AjaxPanel>
</form>
</body>
</html>
