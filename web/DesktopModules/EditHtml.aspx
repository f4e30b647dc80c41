<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.EditHtml" %>
<%@ Register TagPrefix="uc" TagName="Cultures" Src="~/DesktopModules/Cultures.ascx" %>
<%@ Register TagPrefix="uc" TagName="HtmlEditor" Src="~/DHTMLeditor/HtmlEditorWebControl.ascx" %>
<html>
<head><title>Text</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:Cultures id="Cultures1" runat="server" ChangeCultureOnlyForCurrentPage="true" />
<table class="Normal">
	<tr><td>Text</td><td><asp:TextBox id="DesktopText" runat="server" TextMode="MultiLine" Rows="12" Columns="80" CssClass="NormalTextBox" /><uc:HtmlEditor id="HtmlEditorWebControl1" runat="server" UploadFolderPath="~/data/uploadedImages/html" /></td></tr>
	<tr><td>Shrnutí (mobil)</td><td><asp:TextBox id="MobileSummary" runat="server" TextMode="MultiLine" Rows="3" Columns="80" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Podrobnosti (mobil)</td><td><asp:TextBox id="MobileDetails" runat="server" TextMode="MultiLine" Rows="3" Columns="80" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Kategorie</td><td><asp:TextBox id="CategoryField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><asp:Label id="CreatedBy" runat="server" /></td><td><asp:Label id="CreatedDate" runat="server" /></td></tr>
</table>
<asp:Button id="updateButton" runat="server" Text="Uložit" CssClass="CommandButton" />
<asp:LinkButton id="cancelButton" runat="server" CssClass="CommandButton">Zpět</asp:LinkButton>
</form>
</body>
</html>
