<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionDropDownControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:DropDownList id="DropDownListValue" runat="server" CssClass="NormalTextBox" />
<asp:RequiredFieldValidator id="RequiredValue" runat="server" ControlToValidate="DropDownListValue" InitialValue="XXX" Display="Dynamic" ErrorMessage="*" CssClass="NormalRed" />
