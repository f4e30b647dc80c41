<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.BusinessOpportunityPhaseList" %>
<asp:HyperLink id="LinkNewPhase" runat="server" CssClass="CommandButton"><%= _["ACTIVITIES_BusinessOpportunityPhaseList_New"] %></asp:HyperLink>
<asp:DataGrid id="GridPhases" runat="server" CssClass="Normal" AutoGenerateColumns="false" HeaderStyle-CssClass="SubHead">
	<Columns>
		<asp:HyperLinkColumn DataTextField="Name" DataNavigateUrlField="PrimaryKey" HeaderText="Fáze" />
		<asp:BoundColumn DataField="PhaseOrder" HeaderText="Pořadí" />
		<asp:BoundColumn DataField="State" HeaderText="Stav" />
		<asp:BoundColumn DataField="SuccessProbability" HeaderText="%" />
		<asp:BoundColumn DataField="IsActive" HeaderText="Aktivní" />
	</Columns>
</asp:DataGrid>
