<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AdminCountriesEditControl" %>
<%@ Register TagPrefix="crm" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="LabelCode" runat="server"><%= ASPNetPortal._.__["ADMIN_CONTACTS_CountriesEdit_ISOCode"] %></asp:Label></td>
		<td><crm:LabelEdit id="LabelEditCode" runat="server" Required="true" />
			<asp:CustomValidator id="CustomValidatorCode" runat="server" Display="Dynamic" CssClass="NormalRed" ErrorMessage='<%# ASPNetPortal._.__["ADMIN_CONTACTS_CountriesEdit_ISOCodeExists"] %>' /></td></tr>
	<tr><td><%= ASPNetPortal._.__["ADMIN_CONTACTS_CountriesEdit_Name"] %></td><td><asp:TextBox id="TextBoxCountryName" runat="server" MaxLength="100" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= ASPNetPortal._.__["ADMIN_CONTACTS_CountriesEdit_IsActive"] %></td><td><asp:CheckBox id="CheckBoxIsActive" runat="server" Checked="true" /></td></tr>
</table>
<asp:Button id="btnSave" runat="server" CssClass="CommandButton" Text='<%# ASPNetPortal._.__["ADMIN_CONTACTS_CountriesEdit_Save"] %>' />
<asp:Button id="btnStorno" runat="server" CssClass="CommandButton" CausesValidation="false" Text='<%# ASPNetPortal._.__["ADMIN_CONTACTS_CountriesEdit_Cancel"] %>' />
