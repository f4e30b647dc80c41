<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessOpportunityPhaseChanged" %>
<%@ Register TagPrefix="act" TagName="PhaseChanged" Src="~/DesktopModules/Activities/BusinessOpportunityPhaseChangedControl.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<act:PhaseChanged id="PhaseChanged" runat="server" />
</form>
</body>
</html>
