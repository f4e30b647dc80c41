<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionBoolControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:DropDownList id="DropDownListValue" runat="server" CssClass="NormalTextBox" />
