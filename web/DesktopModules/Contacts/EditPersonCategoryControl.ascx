<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditPersonCategoryControl" %>
<%@ Register TagPrefix="crm" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="LabelCode" runat="server"><%= ASPNetPortal._.__["CONTACTS_EditPersonCategory_Code"] %></asp:Label></td>
		<td><crm:LabelEdit id="LabelEditCode" runat="server" Required="true" />
			<asp:CustomValidator id="CustomValidatorCode" runat="server" Display="Dynamic" CssClass="NormalRed" ErrorMessage='<%# ASPNetPortal._.__["CONTACTS_EditPersonCategory_CodeExists"] %>' /></td></tr>
	<tr><td><%= ASPNetPortal._.__["CONTACTS_EditPersonCategory_Description"] %></td><td><asp:TextBox id="TextBoxDescription" runat="server" MaxLength="200" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= ASPNetPortal._.__["CONTACTS_EditPersonCategory_Color"] %></td>
		<td><span id="ColorLabel" runat="server">&nbsp;&nbsp;&nbsp;&nbsp;</span><input type="hidden" id="ColorHidden" runat="server" />
			<input type="button" id="btColorDialog" runat="server" class="CommandButton" value='<%# ASPNetPortal._.__["CONTACTS_EditPersonCategory_ChooseColor"] %>'
				onclick="var hidden = document.getElementById(this.id.replace('btColorDialog', 'ColorHidden')); var c = prompt('', hidden.value); if (c) { hidden.value = c; document.getElementById(this.id.replace('btColorDialog', 'ColorLabel')).style.backgroundColor = c; }" /></td></tr>
	<tr><td><%= ASPNetPortal._.__["CONTACTS_EditPersonCategory_IsActive"] %></td><td><asp:CheckBox id="CheckBoxIsActive" runat="server" Checked="true" /></td></tr>
</table>
<asp:Button id="btnSaveClose" runat="server" CssClass="CommandButton" Text='<%# ASPNetPortal._.__["CONTACTS_EditPersonCategory_Save"] %>' />
<asp:Button id="btnDelete" runat="server" CssClass="CommandButton" CausesValidation="false" Text='<%# ASPNetPortal._.__["CONTACTS_EditPersonCategory_Delete"] %>' />
<asp:Button id="btnStorno" runat="server" CssClass="CommandButton" CausesValidation="false" Text='<%# ASPNetPortal._.__["CONTACTS_EditPersonCategory_Cancel"] %>' />
