<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Customization.ListItemEditor" %>
<asp:TextBox id="TextBoxValue" runat="server" CssClass="NormalTextBox" MaxLength="512" />
<asp:CheckBox id="CheckBoxIsActive" runat="server" CssClass="Normal" />
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
<asp:Button id="ButtonDelete" runat="server" CssClass="CommandButton" />
<asp:Button id="ButtonNew" runat="server" CssClass="CommandButton" />
