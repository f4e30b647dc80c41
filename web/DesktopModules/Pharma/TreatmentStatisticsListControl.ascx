<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.TreatmentStatisticsListControl" %>
<asp:DataGrid id="dgStatistics" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="Drug" />
		<asp:BoundColumn DataField="PatientCount" />
		<asp:BoundColumn DataField="Submitter" />
	</Columns>
</asp:DataGrid>
