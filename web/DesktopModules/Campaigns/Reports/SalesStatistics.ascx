<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.SalesStatistics" %>
<asp:DataGrid id="SalesGrid" runat="server" AutoGenerateColumns="false" CssClass="Normal" Width="100%">
	<Columns>
		<asp:BoundColumn DataField="ProductName" />
		<asp:BoundColumn DataField="Count" />
		<asp:BoundColumn DataField="Total" DataFormatString="{0:N2}" />
	</Columns>
</asp:DataGrid>
