<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.CallCentrum.ContactSearch" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<div class="Toolbar"><asp:TextBox id="TextBoxSearchKey" runat="server" CssClass="NormalTextBox" /> <asp:Button id="ButtonSearch" runat="server" CssClass="CommandButton" /></div>
	<asp:DataGrid id="GridContacts" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
		<Columns>
			<asp:TemplateColumn><ItemTemplate><a href="<%# ProcessUrl(Container.DataItem) %>"><%# ContactName(Container.DataItem) %></a></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn><ItemTemplate><%# ((CallCentrum.Entities.ContactInCampaign)Container.DataItem).ContactStatus.StatusName %></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</asp:DataGrid>
</form>
</body>
</html>
