<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Chat.MessageSender" %>
<%@ Register TagPrefix="ajax" Namespace="MagicAjax.UI.Controls" Assembly="MagicAjax" %>
<html>
<head>
	<title>Chat</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
	<script type="text/javascript">
	function RefreshMessageBoard() { if (parent.RefreshMessageBoard) parent.RefreshMessageBoard(); }
	</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<ajax:AjaxPanel id="AjaxPanelSender" runat="server">
		<asp:DropDownList id="DropDownListToUser" runat="server" DataTextField="Name" DataValueField="UserID" CssClass="NormalTextBox" />
		<asp:TextBox id="TextBoxMessage" runat="server" Columns="60" MaxLength="1000" CssClass="NormalTextBox" />
		<asp:Button id="ButtonSend" runat="server" Text="Odeslat" CssClass="CommandButton" />
	</ajax:AjaxPanel>
</form>
</body>
</html>
