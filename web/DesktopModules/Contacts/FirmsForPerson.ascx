<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.FirmsForPerson" %>
<asp:DataGrid id="DataGridFirms" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:HyperLinkColumn DataTextField="Name" DataNavigateUrlField="Id_Contact" DataNavigateUrlFormatString="~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact={0}" />
		<asp:BoundColumn DataField="Phone" />
	</Columns>
</asp:DataGrid>
<asp:Button id="ButtonAssignFirms" runat="server" CssClass="CommandButton" />
