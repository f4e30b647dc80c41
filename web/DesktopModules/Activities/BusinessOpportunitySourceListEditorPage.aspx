<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessOpportunitySourceListEditorPage" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="act" TagName="Editor" Src="~/DesktopModules/Activities/BusinessOpportunitySourceListEditor.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<act:Editor id="BusinessOpportunitySourceListEditor" runat="server" />
</form>
</body>
</html>
