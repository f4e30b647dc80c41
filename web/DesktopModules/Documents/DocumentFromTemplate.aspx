<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.DocumentFromTemplate" %>
<%@ Register TagPrefix="doc" TagName="DocumentForm" Src="~/DesktopModules/Documents/DocCheckinContactControl.ascx" %>
<html>
<head><title>Dokument</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<doc:DocumentForm id="DocumentForm" runat="server" />
</form>
</body>
</html>
