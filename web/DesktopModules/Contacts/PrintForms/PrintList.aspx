<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PrintForms.PrintForm" %>
<html>
<head>
	<title><%= _["CONTACTS_PrintForms_List"] %></title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body onload="window.print()">
<table class="Normal" border="1" cellspacing="0" cellpadding="2">
	<tr><th><%= _["CONTACTS_PrintForms_Name"] %></th><th><%= _["CONTACTS_PrintForms_Address"] %></th><th><%= _["CONTACTS_PrintForms_Phone"] %></th></tr>
	<asp:Repeater id="Contacts" runat="server">
		<ItemTemplate><tr><td><%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %></td><td><%# Server.HtmlEncode(AddressOf(Container.DataItem)) %></td>
			<td><%# PhoneAndEmailOf(Container.DataItem) %></td></tr></ItemTemplate>
	</asp:Repeater>
</table>
</body>
</html>
