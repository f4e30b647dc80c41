<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionDropDownControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:DropDownList id="DropDownListValue" runat="server" CssClass="NormalTextBox" />
