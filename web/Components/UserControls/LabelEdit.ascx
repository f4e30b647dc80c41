<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Components.UserControls.LabelEdit" %>
<asp:TextBox id="TextBox1" runat="server" CssClass="NormalTextBox" /><asp:RequiredFieldValidator id="RequiredField" runat="server" ControlToValidate="TextBox1" Enabled="false" Display="Dynamic" CssClass="NormalRed" ErrorMessage="*" />
