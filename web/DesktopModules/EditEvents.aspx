<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.EditEvents" %>
<%@ Register TagPrefix="uc" TagName="DaySelector" Src="~/Components/UserControls/DaySelector.ascx" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="uc" TagName="Cultures" Src="~/DesktopModules/Cultures.ascx" %>
<%@ Register TagPrefix="uc" TagName="ModuleChooser" Src="~/Admin/ModuleChooser.ascx" %>
<%@ Register TagPrefix="uc" TagName="HtmlEditor" Src="~/DHTMLeditor/HtmlEditorWebControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head><title>Událost</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<uc:Cultures id="Cultures" runat="server" ChangeCultureOnlyForCurrentPage="true" />
<table class="Normal">
	<tr><td><asp:Label id="LabelTitleField" runat="server">Název</asp:Label></td><td><uc:LabelEdit id="TitleField" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelWhereWhenField" runat="server">Kde a kdy</asp:Label></td><td><uc:LabelEdit id="WhereWhenField" runat="server" /></td></tr>
	<tr><td>Popis</td><td><asp:TextBox id="DescriptionField" runat="server" TextMode="MultiLine" Rows="8" Columns="60" CssClass="NormalTextBox" /><uc:HtmlEditor id="HtmlEditorWebControl1" runat="server" UploadFolderPath="~/data/uploadedImages/events" /></td></tr>
	<tr><td>Odkaz</td><td>
		<asp:RadioButton id="RadioEventNone" runat="server" GroupName="EventLink" Text="žádný" /><br />
		<asp:RadioButton id="RadioEventDoc" runat="server" GroupName="EventLink" Text="dokument" /> <input type="file" id="EventFile" runat="server" onchange="changeLink()" /> <asp:HyperLink id="EventDocumentLabel" runat="server" /><br />
		<asp:RadioButton id="RadioEventPage" runat="server" GroupName="EventLink" Text="stránka portálu" /> <uc:ModuleChooser id="DocumentURL" runat="server" /><br />
		<asp:RadioButton id="RadioEventURL" runat="server" GroupName="EventLink" Text="adresa" /> <asp:TextBox id="rawURL" runat="server" CssClass="NormalTextBox" />
	</td></tr>
	<tr><td>Ikona</td><td>
		<asp:RadioButton id="RadioIconNone" runat="server" GroupName="EventIcon" Text="žádná" onclick="hideIcon(true)" /><br />
		<asp:RadioButton id="RadioIconPicture" runat="server" GroupName="EventIcon" Text="obrázek" onclick="hideIcon(false)" /> <input type="file" id="IconFile" runat="server" onchange="changeIcon()" />
		<asp:Image id="IconeImage" runat="server" /> <asp:Label id="ChoosedIcon" runat="server" />
	</td></tr>
	<tr><td>Pořadí</td><td><asp:DropDownList id="OrderDropDown" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelDaySelectorVisibleFrom" runat="server">Zobrazit od</asp:Label></td><td><uc:DaySelector id="DaySelectorVisibleFrom" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelDaySelectorVisibleTo" runat="server">Zobrazit do</asp:Label></td><td><uc:DaySelector id="DaySelectorVisibleTo" runat="server" /></td></tr>
	<tr><td>Kategorie</td><td><asp:TextBox id="CategoryField" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr id="TRline" runat="server"><td><asp:Label id="CreatedBy" runat="server" /></td><td><asp:Label id="CreatedDate" runat="server" /></td></tr>
</table>
<cc:Button id="updateButton" runat="server" CssClass="CommandButton">Uložit</cc:Button>
<cc:Button id="authSaveButton" runat="server" CssClass="CommandButton">Uložit a schválit</cc:Button>
<cc:Button id="deleteButton" runat="server" CssClass="CommandButton">Smazat</cc:Button>
<asp:LinkButton id="cancelButton" runat="server" CssClass="CommandButton" CausesValidation="false">Zpět</asp:LinkButton>
</form>
</body>
</html>
