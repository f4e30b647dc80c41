<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.Components.UserControls.ShowOnMap" %>
<asp:HyperLink id="hlMap" runat="server" Target="_blank" />
