<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Admin.ModuleChooser" %>
<asp:TextBox id="TextBoxTab" runat="server" CssClass="NormalTextBox" /><a id="AnchorSiteMap" runat="server" class="CommandButton">...</a>
<asp:RequiredFieldValidator id="RequiedFieldValidatorUrl" runat="server" ControlToValidate="TextBoxTab" Visible="false" Display="Dynamic" CssClass="NormalRed" ErrorMessage="*" />
<input type="hidden" id="HiddenTabId" runat="server" /><input type="hidden" id="HiddenTabUrl" runat="server" /><input type="hidden" id="HiddenChangeDone" runat="server" />
