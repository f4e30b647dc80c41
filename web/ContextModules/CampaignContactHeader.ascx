<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.CampaignContactHeader" %>
<table class="Normal"><tr>
	<td><asp:Label id="Name" runat="server" CssClass="ItemTitle" /></td>
	<td><asp:HyperLink id="HyperlinkContactCampaign" runat="server" /></td>
	<td><asp:Label id="Phone" runat="server" /></td>
	<td><asp:Label id="Email" runat="server" /></td>
	<td><asp:Label id="State" runat="server" /></td>
</tr></table>
