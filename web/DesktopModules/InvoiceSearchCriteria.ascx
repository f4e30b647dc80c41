<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.InvoiceSearchCriteria" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<table class="Normal">
	<tr>
		<td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_FirmTabs_From") %></td><td><act:DaySelector id="DaySelectorFrom" runat="server" /></td>
		<td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_FirmTabs_To") %></td><td><act:DaySelector id="DaySelectorTo" runat="server" /></td>
		<td><asp:Button id="ButtonSearch" runat="server" CssClass="button" Text="&raquo;" /></td>
	</tr>
</table>
