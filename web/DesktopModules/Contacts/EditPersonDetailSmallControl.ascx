<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditPersonDetailSmallControl" %>
<div id="Toolbar" runat="server" />
<table class="Normal">
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("CONTACTS_EditPersonDetailControl_FirstName") %></td><td><asp:TextBox id="TextBoxPersonFirstName" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("CONTACTS_EditPersonDetailControl_LastName") %></td><td><asp:TextBox id="TextBoxPersonLastName" runat="server" CssClass="NormalTextBox" /><asp:RequiredFieldValidator id="RequiredPersonLastName" runat="server" ControlToValidate="TextBoxPersonLastName" Enabled="false" Display="Dynamic" CssClass="NormalRed" ErrorMessage="*" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("CONTACTS_Persons_Phone") %></td><td><asp:TextBox id="TextBoxPersonPhone" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("CONTACTS_Persons_Email") %></td><td><asp:TextBox id="TextBoxPersonEmail" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
