<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.EditAnnouncements" %>
<%@ Register TagPrefix="uc" TagName="DaySelector" Src="~/Components/UserControls/DaySelector.ascx" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="uc" TagName="Cultures" Src="~/DesktopModules/Cultures.ascx" %>
<%@ Register TagPrefix="uc" TagName="ModuleChooser" Src="~/Admin/ModuleChooser.ascx" %>
<%@ Register TagPrefix="uc" TagName="HtmlEditor" Src="~/DHTMLeditor/HtmlEditorWebControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head><title>Oznámení</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:Cultures id="Cultures" runat="server" ChangeCultureOnlyForCurrentPage="true" />
<table class="Normal">
	<tr><td><asp:Label id="LabelTitleField" runat="server">Název</asp:Label></td><td><uc:LabelEdit id="TitleField" runat="server" Required="true" /></td></tr>
	<tr><td>Popis</td><td><asp:TextBox id="DescriptionField" runat="server" TextMode="MultiLine" Rows="8" Columns="60" CssClass="NormalTextBox" /><uc:HtmlEditor id="HtmlEditorWebControl1" runat="server" UploadFolderPath="~/data/uploadedImages/events" /></td></tr>
	<tr><td>Odkaz</td><td><uc:ModuleChooser id="MoreLinkField" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelDaySelectorVisibleFrom" runat="server">Zobrazit od</asp:Label></td><td><uc:DaySelector id="DaySelectorVisibleFrom" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelDaySelectorVisibleTo" runat="server">Zobrazit do</asp:Label></td><td><uc:DaySelector id="DaySelectorVisibleTo" runat="server" /></td></tr>
	<tr><td>Kategorie</td><td><asp:TextBox id="CategoryField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr id="TRline" runat="server"><td><asp:Label id="CreatedBy" runat="server" /></td><td><asp:Label id="CreatedDate" runat="server" /></td></tr>
</table>
<asp:CustomValidator id="CustomValidation" runat="server" Display="Dynamic" />
<asp:Button id="updateButton" runat="server" Text="Uložit" CssClass="CommandButton" />
<asp:Button id="authSaveButton" runat="server" Text="Uložit a schválit" CssClass="CommandButton" />
<cc:Button id="deleteButton" runat="server" CssClass="CommandButton">Smazat</cc:Button>
<asp:LinkButton id="cancelButton" runat="server" CssClass="CommandButton" CausesValidation="false">Zpět</asp:LinkButton>
</form>
</body>
</html>
