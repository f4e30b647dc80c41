<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.CallCentrum.BaseCampaignListControl" %>
<asp:DataGrid id="CampaignsGrid" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
	<Columns>
		<asp:BoundColumn DataField="Name" />
	</Columns>
</asp:DataGrid>
