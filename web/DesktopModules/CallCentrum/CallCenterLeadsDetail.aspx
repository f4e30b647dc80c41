<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.CallCentrum.CallCenterLeadsDetail" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<div class="Toolbar"><asp:HyperLink id="LinkProcess" runat="server" CssClass="CommandButton" /> <asp:HyperLink id="LinkLeads" runat="server" CssClass="CommandButton" /></div>
	<table class="Normal" cellpadding="3">
		<tr><td><asp:Label id="LabelName" runat="server" CssClass="SubHead" /></td></tr>
		<tr><td><asp:Label id="LabelCompany" runat="server" /></td></tr>
		<tr><td><asp:Label id="LabelAddress" runat="server" /></td></tr>
		<tr><td><asp:Label id="LabelPhone" runat="server" /> <asp:Label id="LabelEmail" runat="server" /></td></tr>
		<tr><td><asp:Label id="LabelComment" runat="server" /></td></tr>
		<tr><td><asp:Literal id="LiteralAnswers" runat="server" /></td></tr>
	</table>
</form>
</body>
</html>
