<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionFirmRelationControl" %>
<asp:Label id="LabelCaption" runat="server" CssClass="UDFlabel" />
<asp:TextBox id="TextBoxFirm" runat="server" CssClass="NormalTextBox" /> <asp:DropDownList id="DropDownListRelation" runat="server" CssClass="NormalTextBox" /><br /><asp:TextBox id="TextBoxNote" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" />
