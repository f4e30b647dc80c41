<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessOpportunityContractControl" %>
<asp:DataGrid id="ContractsGrid" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
	<Columns>
		<asp:HyperLinkColumn DataTextField="Name" DataNavigateUrlField="id_BusinessOpportunity" DataNavigateUrlFormatString="~/DesktopModules/Activities/BusinessOpportunityDetail.aspx?Id={0}" />
	</Columns>
</asp:DataGrid>
