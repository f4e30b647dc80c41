<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.DiscussDetails" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head><title>Diskuse</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="TableAdditionalInfo" runat="server" class="Normal">
	<tr><td class="ItemTitle"><asp:Label id="Title" runat="server" /></td></tr>
	<tr><td><asp:Label id="CreatedByUser" runat="server" />, <asp:Label id="CreatedDate" runat="server" /><asp:Label id="CreatedByUserLogin" runat="server" Visible="false" /></td></tr>
	<tr><td><asp:Label id="Body" runat="server" /></td></tr>
	<tr><td><a id="prevItem" runat="server" class="CommandButton">&lt; předchozí</a> <a id="nextItem" runat="server" class="CommandButton">další &gt;</a> <asp:CheckBox id="chbParentSendResponseInfo" runat="server" Enabled="false" Text="autor chce zprávu o odpovědi" /></td></tr>
</table>
<asp:Panel id="ButtonPanel" runat="server"><asp:LinkButton id="ReplyBtn" runat="server" CssClass="CommandButton">Odpovědět</asp:LinkButton></asp:Panel>
<asp:Panel id="EditPanel" runat="server">
<table class="Normal">
	<tr><td><asp:Label id="TitleFieldL" runat="server">Předmět</asp:Label></td><td><uc:LabelEdit id="TitleField" runat="server" Required="true" /></td></tr>
	<tr><td>Text</td><td><cc:TextAreaControl id="TextAreaControlBodyField" runat="server" TextMode="MultiLine" Rows="10" Columns="60" CssClass="NormalTextBox" /></td></tr>
	<tr><td></td><td><asp:CheckBox id="chbSendResponseInfo" runat="server" Text="poslat mi zprávu o odpovědi" /></td></tr>
</table>
<asp:LinkButton id="updateButton" runat="server" CssClass="CommandButton">Odeslat</asp:LinkButton>
<asp:LinkButton id="cancelButton" runat="server" CssClass="CommandButton" CausesValidation="false">Zpět</asp:LinkButton>
</asp:Panel>
</form>
</body>
</html>
