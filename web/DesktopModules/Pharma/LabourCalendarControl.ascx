<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Pharma.LabourCalendarControl" %>
<asp:DataGrid id="dgCalendar" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="Workplace" />
		<asp:BoundColumn DataField="Monday" />
		<asp:BoundColumn DataField="Tuesday" />
		<asp:BoundColumn DataField="Wednesday" />
		<asp:BoundColumn DataField="Thursday" />
		<asp:BoundColumn DataField="Friday" />
	</Columns>
</asp:DataGrid>
