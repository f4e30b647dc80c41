<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.ModalDialog" %>
<html>
<head>
	<title id="DocumentTitle" runat="server"></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body id="HTMLBody" runat="server" style="margin:0">
	<iframe id="HTMLIFrame" runat="server" width="100%" height="100%" frameborder="0"></iframe>
</body>
</html>
