<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AdvancedSearchContacts" %>
<%@ Register TagPrefix="uc" TagName="CityInput" Src="~/DesktopModules/Contacts/CityInputControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserFieldsLoaderControl" Src="~/DesktopModules/Customization/UserFieldsLoaderControl.ascx" %>
<table class="Normal">
	<tr>
		<td><%= ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_Name"] %></td><td><asp:TextBox id="TextBoxName" runat="server" MaxLength="80" /></td>
		<td><asp:CheckBox id="CheckBoxBySoundex" runat="server" /><%= ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_BySoundex"] %></td>
	</tr>
	<tr>
		<td><%= ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_IC"] %></td><td><asp:TextBox id="TextBoxIC" runat="server" MaxLength="20" /></td>
		<td><uc:CityInput id="CityInput" runat="server" /></td>
	</tr>
	<tr>
		<td colspan="3">
			<asp:CheckBox id="CheckBoxFirms" runat="server" Checked="true" /><%= ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_Firms"] %>
			<asp:CheckBox id="CheckBoxPersons" runat="server" Checked="true" /><%= CheckBoxPersons.Visible ? ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_Persons"] : "" %>
			<asp:CheckBox id="CheckBoxWithDeleted" runat="server" /><%= ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_WithDeleted"] %>
		</td>
	</tr>
</table>
<uc:UserFieldsLoaderControl id="UserFieldsLoader" runat="server" />
<div class="Toolbar">
	<asp:Button id="ButtonSearch" runat="server" CssClass="CommandButton" />
	<asp:PlaceHolder id="ContentToolBar" runat="server" />
</div>
