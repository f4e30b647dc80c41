<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.FulltextResults" %>
<%@ Register TagPrefix="portal" TagName="Search" Src="~/DesktopModules/FulltextTabbed.ascx" %>
<html>
<head><title>Hledání</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Search id="FulltextTabbed1" runat="server" />
</form>
</body>
</html>
