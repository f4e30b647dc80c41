<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Chat.Chat" %>
<html>
<head>
	<title>Chat</title>
	<script type="text/javascript">
	// the sender calls it when its message is stored: the board calls back at once
	function RefreshMessageBoard() { window.frames['MessageBoard'].MagicAjax_Call(); }
	</script>
</head>
<%-- the sender gets the chat's query (LinkToCRM) --%>
<frameset rows="*,90">
	<frameset cols="*,200">
		<frame name="MessageBoard" src="MessageBoard.aspx" />
		<frame name="UserBoard" src="UserBoard.aspx" />
	</frameset>
	<frame name="MessageSender" src="MessageSender.aspx<%= Server.HtmlEncode(Request.Url.Query) %>" />
</frameset>
</html>
