<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.emailList" %>
<html>
<head><title>E-mail</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Normal">
	<tr><td valign="top"><%= ASPNetPortal._.__["DOCUMENTS_emailList_To"] %></td><td><asp:CheckBoxList id="Recipients" runat="server" DataTextField="Name" DataValueField="InternalEmail" /></td></tr>
	<tr><td><%= ASPNetPortal._.__["DOCUMENTS_emailList_Subject"] %></td><td><asp:TextBox id="Subject" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td></td><td><asp:TextBox id="Body" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" Columns="60" Rows="8" /></td></tr>
	<tr><td></td><td><asp:Button id="SendButton" runat="server" CssClass="CommandButton" Text="OK" /></td></tr>
</table>
<asp:Label id="Message" runat="server" CssClass="NormalRed" />
</form>
</body>
</html>
