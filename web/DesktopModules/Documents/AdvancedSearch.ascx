<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.AdvancedSearch" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="doc" TagName="AdvancedSearchResults" Src="~/DesktopModules/Documents/AdvancedSearchResults.ascx" %>
<table class="Normal">
	<tr><td>Hledaný text</td><td><asp:TextBox id="SearchedExpressionTextBox" runat="server" CssClass="NormalTextBox" /></td>
		<td>hledat v</td><td><asp:ListBox id="SearchedLocationListBox" runat="server" Rows="1" /></td></tr>
	<tr><td>Kontakt</td><td><asp:TextBox id="ContactNameTextBox" runat="server" CssClass="NormalTextBox" /></td>
		<td>Projekt</td><td><asp:TextBox id="ProjectNameTextBox" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Autor</td><td colspan="3"><asp:ListBox id="DocumentAuthorListBox" runat="server" Rows="1" /></td></tr>
	<tr><td><asp:Label id="CalendarCreatedDateFromAttachedLabel" runat="server" Text="Vytvořeno od" /></td><td><act:DaySelector id="CalendarCreatedDateFrom" runat="server" /></td>
		<td><asp:Label id="CalendarCreatedDateToAttachedLabel" runat="server" Text="do" /></td><td><act:DaySelector id="CalendarCreatedDateTo" runat="server" /></td></tr>
	<tr><td><asp:Label id="CalendarModifiedDateFromAttachedLabel" runat="server" Text="Změněno od" /></td><td><act:DaySelector id="CalendarModifiedDateFrom" runat="server" /></td>
		<td><asp:Label id="CalendarModifiedDateToAttachedLabel" runat="server" Text="do" /></td><td><act:DaySelector id="CalendarModifiedDateTo" runat="server" /></td></tr>
	<tr><td colspan="4"><asp:Button id="SearchButton" runat="server" CssClass="CommandButton" Text="Hledat" /></td></tr>
</table>
<doc:AdvancedSearchResults id="DocumentsReview" runat="server" />
