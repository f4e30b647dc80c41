<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.ShowCallCenterReport" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Image id="image" runat="server" />
	<div class="Normal">? <asp:Label id="lblUnspecified" runat="server" /></div>
</form>
</body>
</html>
