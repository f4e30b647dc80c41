<%@ Page Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.EditTask" %>
<%@ Register TagPrefix="act" TagName="EditTask" Src="~/DesktopModules/Activities/EditTaskControl.ascx" %>
<%@ Register TagPrefix="doc" TagName="DocumentsForActivity" Src="~/DesktopModules/Documents/DocumentsForActivity.ascx" %>
<html>
<head><title>Úkol</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<act:EditTask id="EditTask1" runat="server" />
<% if (Request["IdTask"] != null) { %><doc:DocumentsForActivity id="DocsForActivity" runat="server" /><% } %>
</form>
</body>
</html>
