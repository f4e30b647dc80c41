<%@ Page Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.EditEvent" %>
<%@ Register TagPrefix="act" TagName="EditEvent" Src="~/DesktopModules/Activities/EditEventControl.ascx" %>
<%@ Register TagPrefix="pharma" TagName="VisitPharma" Src="~/DesktopModules/Pharma/VisitPharmaControl.ascx" %>
<html>
<head><title>Událost</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<act:EditEvent id="EditEventControl" runat="server" />
<pharma:VisitPharma id="VisitPharmaControl" runat="server" />
</form>
</body>
</html>
