<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionActivitiesControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:ListBox id="ListBoxValue" runat="server" SelectionMode="Multiple" Rows="4" CssClass="NormalTextBox" />
<asp:RequiredFieldValidator id="RequiredValue" runat="server" ControlToValidate="ListBoxValue" Display="Dynamic" ErrorMessage="*" CssClass="NormalRed" />
