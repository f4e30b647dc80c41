<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Chat.MessageBoard" %>
<%@ Register TagPrefix="ajax" Namespace="MagicAjax.UI.Controls" Assembly="MagicAjax" %>
<html>
<head>
	<title>Chat</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<ajax:AjaxPanel id="AjaxPanelMessages" runat="server"><div id="DivMessages" runat="server" class="Normal"></div></ajax:AjaxPanel>
</form>
</body>
</html>
