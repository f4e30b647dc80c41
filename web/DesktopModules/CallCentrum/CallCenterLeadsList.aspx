<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.CallCentrum.CallCenterLeadsList" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:DataGrid id="GridLeads" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
		<Columns>
			<asp:TemplateColumn><ItemTemplate><a href="<%# DetailUrl(Container.DataItem) %>"><%# LeadName(Container.DataItem) %></a></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn><ItemTemplate><%# System.Web.HttpUtility.HtmlEncode(((CallCentrum.Entities.ContactInCampaign)Container.DataItem).OperatorComment) %></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</asp:DataGrid>
</form>
</body>
</html>
