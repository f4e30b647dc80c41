<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.EditFirmDetailSmallControl" %>
<%@ Register TagPrefix="uc" TagName="AddressInput" Src="~/DesktopModules/Contacts/AddressInputControl.ascx" %>
<table class="Normal">
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Name"] %></td><td><asp:TextBox id="TextBoxName" runat="server" MaxLength="80" Width="200" />
		<asp:RequiredFieldValidator id="RequiredName" runat="server" ControlToValidate="TextBoxName" Display="Dynamic" ErrorMessage="*" /></td>
		<td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_BusinessName"] %></td><td><asp:TextBox id="TextBoxBusinessName" runat="server" MaxLength="80" Width="200" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_ICO"] %></td><td><asp:TextBox id="TextBoxICO" runat="server" MaxLength="20" Width="100" /></td>
		<td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_DIC"] %></td><td><asp:TextBox id="TextBoxDIC" runat="server" MaxLength="20" Width="100" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Phone"] %></td><td><asp:TextBox id="TextBoxPhone" runat="server" MaxLength="50" Width="100" /></td>
		<td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Fax"] %></td><td><asp:TextBox id="TextBoxFax" runat="server" MaxLength="50" Width="100" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Email"] %></td><td><asp:TextBox id="TextBoxEmail" runat="server" MaxLength="100" Width="150" /></td>
		<td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_WWW"] %></td><td><asp:TextBox id="TextBoxWWW" runat="server" MaxLength="120" Width="150" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Category"] %></td><td><asp:TextBox id="TextBoxCategory" runat="server" MaxLength="80" Width="100" /></td>
		<td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Manager"] %></td><td><asp:DropDownList id="DropDownManagers" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_OfficeAddress"] %></td><td colspan="3"><uc:AddressInput id="OfficeAddress" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_ResidencyAddress"] %></td><td colspan="3"><uc:AddressInput id="ResidencyAddress" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Note"] %></td><td colspan="3"><asp:TextBox id="TextBoxNote" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
<asp:Button id="ButtonCancel" runat="server" CssClass="CommandButton" CausesValidation="false" />
