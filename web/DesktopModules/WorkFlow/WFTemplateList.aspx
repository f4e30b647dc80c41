<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.WorkFlow.WFTemplateList" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:DataGrid id="GridTemplates" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
		<Columns>
			<asp:HyperLinkColumn DataTextField="Name" DataNavigateUrlField="id_Template" DataNavigateUrlFormatString="WFTemplateEdit.aspx?IdTemplate={0}" />
			<asp:BoundColumn DataField="NumberOfUsers" />
		</Columns>
	</asp:DataGrid>
</form>
</body>
</html>
