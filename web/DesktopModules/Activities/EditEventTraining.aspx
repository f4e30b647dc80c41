<%@ Page Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.EditEventTraining" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="act" TagName="EditEventTraining" Src="~/DesktopModules/Activities/EditEventTrainingControl.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<act:EditEventTraining id="EditEventTrainingControl" runat="server" />
</form>
</body>
</html>
