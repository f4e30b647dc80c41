<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.EditBOPhaseForm" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="act" TagName="EditBOPhase" Src="~/DesktopModules/Activities/EditBOPhaseControl.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<act:EditBOPhase id="EditBOPhaseControl" runat="server" />
</form>
</body>
</html>
