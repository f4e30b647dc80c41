<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Components.UserControls.WebServiceDropDown" %>
<br id="HtmlBrNewLine" runat="server" /><asp:Label id="LabelErrorMessage" runat="server" CssClass="NormalRed" /><div id="DivBehaviorForWebService" runat="server" />
