<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.CampaignHeader" %>
<table class="Normal"><tr>
	<td><asp:HyperLink id="HyperlinkCampaign" runat="server" CssClass="ItemTitle" /></td>
	<td><asp:Label id="CreatedBy" runat="server" />, <asp:Label id="CreatedDate" runat="server" /></td>
	<td><asp:Label id="LabelNumberOfContacts" runat="server" /></td>
	<td><asp:Label id="LabelNumberOfZpracovano" runat="server" /> / <asp:Label id="LabelNumberOfKontaktovatPozdeji" runat="server" /> / <asp:Label id="LabelNumberOfNeosloveno" runat="server" /> / <asp:Label id="LabelNumberOfJizNekontaktovat" runat="server" /></td>
</tr></table>
