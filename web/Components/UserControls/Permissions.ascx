<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.Components.UserControls.Permissions" %>
<asp:HyperLink id="HyperLinkPermissions" runat="server" CssClass="CommandButton" />
