<%@ Page Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.BusinessOpportunityCreate" %>
<%@ Register TagPrefix="act" TagName="BOEdit" Src="~/DesktopModules/Activities/BusinessOpportunityEditControl.ascx" %>
<html>
<head><title>Obchodní příležitost</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<act:BOEdit id="BOEdit" runat="server" />
</form>
</body>
</html>
