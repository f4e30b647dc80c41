<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessQualityList" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="act" TagName="Editor" Src="~/DesktopModules/Activities/BusinessQualityListEditor.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<act:Editor id="BusinessQualityListEditor" runat="server" />
</form>
</body>
</html>
