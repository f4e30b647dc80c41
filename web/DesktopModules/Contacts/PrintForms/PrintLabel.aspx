<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PrintForms.PrintForm" %>
<html>
<head>
	<title><%= _["CONTACTS_PrintForms_Labels"] %></title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
	<style type="text/css">.Label { float: left; width: <%= Request.QueryString["variant"] == "b" ? "70mm" : "105mm" %>; height: <%= Request.QueryString["variant"] == "b" ? "37mm" : "42mm" %>; overflow: hidden; }</style>
</head>
<body onload="window.print()">
<asp:Literal id="LabelsSkipped" runat="server" />
<asp:Repeater id="Contacts" runat="server">
	<ItemTemplate><div class="Label Normal"><%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %><br />
		<%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Address.Street"))) %><br />
		<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "Address.ZIPCode") + " " + DataBinder.Eval(Container.DataItem, "Address.City")) %></div></ItemTemplate>
</asp:Repeater>
</body>
</html>
