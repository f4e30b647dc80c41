<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionTextBoxControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:TextBox id="TextBoxValue" runat="server" CssClass="NormalTextBox" MaxLength="50" />
<asp:RequiredFieldValidator id="RequiredValue" runat="server" ControlToValidate="TextBoxValue" Display="Dynamic" ErrorMessage="*" CssClass="NormalRed" />
