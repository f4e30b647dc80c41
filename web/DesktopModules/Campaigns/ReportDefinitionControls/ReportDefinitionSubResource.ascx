<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionSubResource" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:DropDownList id="DropDownListResource" runat="server" CssClass="NormalTextBox" /> <asp:DropDownList id="DropDownListSubResource" runat="server" CssClass="NormalTextBox" />
