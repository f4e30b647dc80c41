<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.WorkFlow.WFList" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<div class="Toolbar"><asp:HyperLink id="LinkTemplates" runat="server" CssClass="CommandButton" /></div>
	<asp:DataGrid id="GridProcesses" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
		<Columns>
			<asp:HyperLinkColumn DataTextField="ProcName" DataNavigateUrlField="id_Proc" DataNavigateUrlFormatString="WFState.aspx?Process={0}" />
			<asp:BoundColumn DataField="TemplateName" />
			<asp:BoundColumn DataField="StateName" />
			<asp:BoundColumn DataField="Started" DataFormatString="{0:d}" />
			<asp:BoundColumn DataField="DeadLine" DataFormatString="{0:d}" />
		</Columns>
	</asp:DataGrid>
</form>
</body>
</html>
