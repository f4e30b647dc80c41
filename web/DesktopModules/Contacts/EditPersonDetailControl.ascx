<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditPersonDetailControl" %>
<table class="Normal">
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_TitleBefore"] %></td><td><asp:TextBox id="TextBoxTitleBefore" runat="server" MaxLength="50" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_FirstName"] %></td><td><asp:TextBox id="TextBoxFirstName" runat="server" MaxLength="50" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_LastName"] %></td><td><asp:TextBox id="TextBoxLastName" runat="server" MaxLength="50" />
		<asp:RequiredFieldValidator id="RequiredLastName" runat="server" ControlToValidate="TextBoxLastName" Display="Dynamic" ErrorMessage="*" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_TitleAfter"] %></td><td><asp:TextBox id="TextBoxTitleAfter" runat="server" MaxLength="50" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Sex"] %></td><td><asp:RadioButtonList id="RadioButtonListSex" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Position"] %></td><td><asp:TextBox id="TextBoxPosition" runat="server" MaxLength="100" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Category"] %></td><td><asp:TextBox id="TextBoxCategory" runat="server" MaxLength="80" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Note"] %></td><td><asp:TextBox id="TextBoxNote" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
<asp:Button id="ButtonCancel" runat="server" CssClass="CommandButton" CausesValidation="false" />
