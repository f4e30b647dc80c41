<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.ShowJubilee" %>
<html>
<head>
	<title><%= _["CONTACTS_ShowJubilee_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<h3 class="Head"><%= _["CONTACTS_ShowJubilee_Title"] %></h3>
	<table class="Normal">
		<tr><th><%= _["CONTACTS_ShowJubilee_Date"] %></th><th><%= _["CONTACTS_ShowJubilee_Name"] %></th><th><%= _["CONTACTS_ShowJubilee_Born"] %></th><th><%= _["CONTACTS_ShowJubilee_Years"] %></th></tr>
		<asp:Repeater id="Jubilees" runat="server">
			<ItemTemplate><tr><td><%# ((DateTime)DataBinder.Eval(Container.DataItem, "Jubilee")).ToShortDateString() %></td>
				<td><a href="ShowPersonDetail.aspx?Id_Contact=<%# DataBinder.Eval(Container.DataItem, "Id_Contact") %>" target="_blank"><%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %></a></td>
				<td><%# ((DateTime)DataBinder.Eval(Container.DataItem, "Born")).ToShortDateString() %></td>
				<td><%# DataBinder.Eval(Container.DataItem, "Years") %></td></tr></ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Label id="LabelNone" runat="server" CssClass="Normal" />
</form>
</body>
</html>
