<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.EditEventSmall" %>
<%@ Register TagPrefix="act" TagName="EditEventSmall" Src="~/DesktopModules/Activities/EditEventSmallControl.ascx" %>
<html>
<head><title>Událost</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<act:EditEventSmall id="EditEventControl" runat="server" />
</form>
</body>
</html>
