<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Contacts.NewCustomer" %>
<html>
<head>
	<title><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
	<script type="text/javascript">
	// the name of a new source is asked for only with the "another source" choice
	function SourceChange()
	{
		var list = document.getElementById("DropDownListSource");
		document.getElementById("RowNewSource").style.display = list.value == "<%= IdAnotherSource %>" ? "" : "none";
	}
	</script>
</head>
<body onload="SourceChange()">
<form id="Form1" method="post" runat="server">
	<% ButtonSend.Text = ASPNetPortal._.__["CONTACTS_NewCustomer_Send"]; LabelThanks.Text = ASPNetPortal._.__["CONTACTS_NewCustomer_Thanks"]; %>
	<h3 class="Head"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Title"] %></h3>
	<table id="TableContactInfo" runat="server" class="Normal">
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Firm"] %></td><td><asp:TextBox id="TextBoxFirm" runat="server" MaxLength="80" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_FirstName"] %></td><td><asp:TextBox id="TextBoxFirstName" runat="server" MaxLength="50" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_LastName"] %></td><td><asp:TextBox id="TextBoxLastName" runat="server" MaxLength="50" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Street"] %></td><td><asp:TextBox id="TextBoxStreet" runat="server" MaxLength="100" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_City"] %></td><td><asp:TextBox id="TextBoxCity" runat="server" MaxLength="50" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_ZipCode"] %></td><td><asp:TextBox id="TextBoxZipCode" runat="server" MaxLength="10" Width="80" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Phone"] %></td><td><asp:TextBox id="TextBoxPhone" runat="server" MaxLength="50" Width="150" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Email"] %></td><td><asp:TextBox id="TextBoxEmail" runat="server" MaxLength="100" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Source"] %></td><td><asp:DropDownList id="DropDownListSource" runat="server" DataTextField="Name" DataValueField="PrimaryKey" /></td></tr>
		<tr id="RowNewSource"><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_NewSource"] %></td><td><asp:TextBox id="TextBoxNewSource" runat="server" MaxLength="256" Width="250" /></td></tr>
		<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_NewCustomer_Note"] %></td><td><asp:TextBox id="TextBoxNote" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
		<tr><td></td><td><asp:Button id="ButtonSend" runat="server" CssClass="CommandButton" /></td></tr>
	</table>
	<asp:Label id="LabelThanks" runat="server" CssClass="Normal" Visible="false" />
</form>
</body>
</html>
