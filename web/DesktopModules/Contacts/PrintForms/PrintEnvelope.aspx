<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PrintForms.PrintForm" %>
<html>
<head>
	<title><%= _["CONTACTS_PrintForms_Envelopes"] %></title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body onload="window.print()">
<asp:Repeater id="Contacts" runat="server">
	<ItemTemplate><div class="Normal" style="page-break-after:always; margin: <%# Request.QueryString["variant"] == "b" ? "60mm 0 0 90mm" : "50mm 0 0 120mm" %>">
		<%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %><br />
		<%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Address.Street"))) %><br />
		<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "Address.ZIPCode") + " " + DataBinder.Eval(Container.DataItem, "Address.City")) %></div></ItemTemplate>
</asp:Repeater>
</body>
</html>
