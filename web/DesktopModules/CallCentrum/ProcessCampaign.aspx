<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.CallCentrum.ProcessCampaign" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProcessCampaignControl" Src="~/DesktopModules/CallCentrum/ProcessCampaignControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:ProcessCampaignControl id="ProcessCampaignControl" runat="server" />
</form>
</body>
</html>
