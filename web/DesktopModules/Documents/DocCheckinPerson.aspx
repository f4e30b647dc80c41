<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.DocCheckinPerson" %>
<%@ Register TagPrefix="doc" TagName="DocCheckinPersonControl" Src="~/DesktopModules/Documents/DocCheckinPersonControl.ascx" %>
<html>
<head><title>Dokument osoby</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<doc:DocCheckinPersonControl id="DocCheckinPersonControl" runat="server" />
</form>
</body>
</html>
