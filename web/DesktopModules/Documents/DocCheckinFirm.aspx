<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Documents.DocCheckinFirm" %>
<%@ Register TagPrefix="doc" TagName="DocCheckinFirmControl" Src="~/DesktopModules/Documents/DocCheckinFirmControl.ascx" %>
<html>
<head><title>Dokument firmy</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<doc:DocCheckinFirmControl id="DocCheckinFirmControl" runat="server" />
</form>
</body>
</html>
