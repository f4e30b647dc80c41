<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.CampaignContactDetail" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<div class="Toolbar">
		<asp:Button id="ButtonPrevious" runat="server" CssClass="CommandButton" />
		<asp:Button id="ButtonNext" runat="server" CssClass="CommandButton" />
		<asp:HyperLink id="LinkProcess" runat="server" CssClass="CommandButton" />
		<asp:HyperLink id="LinkList" runat="server" CssClass="CommandButton" />
	</div>
	<table class="Normal" cellpadding="3">
		<tr><td><asp:Label id="LabelName" runat="server" CssClass="SubHead" /></td></tr>
		<tr><td><asp:Label id="LabelPerson" runat="server" /></td></tr>
		<tr><td><asp:Label id="LabelAddress" runat="server" /></td></tr>
		<tr><td><asp:Label id="LabelPhone" runat="server" /> <asp:Label id="LabelEmail" runat="server" /></td></tr>
		<tr><td><asp:Label id="LabelNote" runat="server" /></td></tr>
		<tr><td><asp:DropDownList id="DropDownListState" runat="server" CssClass="NormalTextBox" /> <asp:Button id="ButtonSaveState" runat="server" CssClass="CommandButton" /></td></tr>
	</table>
</form>
</body>
</html>
