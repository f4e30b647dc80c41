<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PrintForms.PrintForm" %>
<html>
<head>
	<title><%= _["CONTACTS_PrintForms_Records"] %></title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body onload="window.print()">
<asp:Repeater id="Contacts" runat="server">
	<ItemTemplate><div class="Normal" style="page-break-after:always">
		<h2><%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %></h2>
		<%# Asked("infoFirm") || Asked("infoPerson") ? Server.HtmlEncode(AddressOf(Container.DataItem)) + "<br />" + PhoneAndEmailOf(Container.DataItem) + "<br />" + Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Note"))) : "" %>
		<%# Asked("persons") || Asked("centers") ? MembersOf(Container.DataItem, Asked("persons"), Asked("centers")) : "" %>
	</div></ItemTemplate>
</asp:Repeater>
</body>
</html>
