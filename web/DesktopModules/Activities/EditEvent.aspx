<%@ Page Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.EditEvent" %>
<%@ Register TagPrefix="act" TagName="EditEvent" Src="~/DesktopModules/Activities/EditEventControl.ascx" %>
<html>
<head><title>Událost</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<act:EditEvent id="EditEventControl" runat="server" />
</form>
</body>
</html>
