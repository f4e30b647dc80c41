<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.ShowReport" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:Repeater id="ReportList" runat="server">
		<ItemTemplate><div class="Normal"><a href="ShowReport.aspx?IdReport=<%# DataBinder.Eval(Container.DataItem, "Id") %>"><%# DataBinder.Eval(Container.DataItem, "Name") %></a> <%# DataBinder.Eval(Container.DataItem, "Note") %></div></ItemTemplate>
	</asp:Repeater>
	<asp:Label id="ReportName" runat="server" CssClass="Head" />
	<asp:PlaceHolder id="ReportHolder" runat="server" />
</form>
</body>
</html>
