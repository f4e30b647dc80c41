<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.ZipCodeModalDialog" %>
<html>
<head>
	<title><%= _["CONTACTS_ZipCodeModalDialog_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
	<script type="text/javascript">
	// the dialog (ModalDialog.aspx, this page's frame host) returns [town, ZIP code, country id]
	function Choose(city, zipCode, countryId) {
		var host = window.parent != window ? window.parent : window;
		host.returnValue = new Array(city, zipCode, countryId);
		host.close();
	}
	</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:TextBox id="TextBoxFilter" runat="server" MaxLength="50" CssClass="NormalTextBox" />
	<asp:Button id="ButtonFind" runat="server" CssClass="CommandButton" />
	<table class="Normal">
		<asp:Repeater id="Towns" runat="server">
			<ItemTemplate><tr><td><a href="#" onclick="<%# Server.HtmlEncode(ChooseScript(Container.DataItem)) %>"><%# Server.HtmlEncode(((global::Contacts.PublicEntities.Location)Container.DataItem).City) %></a></td>
				<td><%# Server.HtmlEncode(((global::Contacts.PublicEntities.Location)Container.DataItem).ZIPCode) %></td></tr></ItemTemplate>
		</asp:Repeater>
	</table>
</form>
</body>
</html>
