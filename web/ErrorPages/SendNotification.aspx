<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.ErrorPages.SendNotification" %>
<html>
<head>
	<title><%= ASPNetPortal._.__["ERRORPAGES_SendNotification_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<h2 class="Head"><%= ASPNetPortal._.__["ERRORPAGES_SendNotification_Title"] %></h2>
	<table class="Normal">
		<tr><td><%= ASPNetPortal._.__["ERRORPAGES_SendNotification_Email"] %></td><td><asp:TextBox id="TextBoxEmail" runat="server" Columns="40" /></td></tr>
		<tr><td valign="top"><%= ASPNetPortal._.__["ERRORPAGES_SendNotification_Comment"] %></td><td><asp:TextBox id="TextBoxComent" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></td></tr>
	</table>
	<asp:Button id="ButtonSend" runat="server" Text='<%# ASPNetPortal._.__["ERRORPAGES_SendNotification_Send"] %>' />
	<p><span id="SpanResult" runat="server" class="Normal"></span></p>
</form>
</body>
</html>
