<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditFirmDetailControl" %>
<%@ Register TagPrefix="uc" TagName="AddressInput" Src="~/DesktopModules/Contacts/AddressInputControl.ascx" %>
<table class="Normal">
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Name"] %></td><td><asp:TextBox id="TextBoxName" runat="server" MaxLength="80" Width="300" />
		<asp:RequiredFieldValidator id="RequiredName" runat="server" ControlToValidate="TextBoxName" Display="Dynamic" ErrorMessage="*" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_BusinessName"] %></td><td><asp:TextBox id="TextBoxBusinessName" runat="server" MaxLength="80" Width="300" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_ICO"] %></td><td><asp:TextBox id="TextBoxICO" runat="server" MaxLength="20" />
		<%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_DIC"] %> <asp:TextBox id="TextBoxDIC" runat="server" MaxLength="20" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Category"] %></td><td><asp:TextBox id="TextBoxCategory" runat="server" MaxLength="80" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Phone"] %></td><td><asp:TextBox id="TextBoxPhone" runat="server" MaxLength="50" />
		<%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Fax"] %> <asp:TextBox id="TextBoxFax" runat="server" MaxLength="50" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Email"] %></td><td><asp:TextBox id="TextBoxEmail" runat="server" MaxLength="100" />
		<%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_WWW"] %> <asp:TextBox id="TextBoxWWW" runat="server" MaxLength="120" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Manager"] %></td><td><asp:DropDownList id="DropDownManagers" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_OfficeAddress"] %></td><td><uc:AddressInput id="OfficeAddress" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_ResidencyAddress"] %></td><td><uc:AddressInput id="ResidencyAddress" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Note"] %></td><td><asp:TextBox id="TextBoxNote" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
<asp:Button id="ButtonCancel" runat="server" CssClass="CommandButton" CausesValidation="false" />
