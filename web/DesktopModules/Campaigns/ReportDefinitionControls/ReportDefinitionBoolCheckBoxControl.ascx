<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionBoolCheckBoxControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:CheckBox id="CheckBoxValue" runat="server" CssClass="Normal" />
