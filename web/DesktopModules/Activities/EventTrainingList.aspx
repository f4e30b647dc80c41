<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.EventTrainingList" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="act" TagName="EventTrainingList" Src="~/DesktopModules/Activities/EventTrainingListControl.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<act:EventTrainingList id="EventTrainingListControl" runat="server" />
</form>
</body>
</html>
