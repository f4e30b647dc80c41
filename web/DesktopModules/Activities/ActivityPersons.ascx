<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.ActivityPersons" %>
<asp:DataGrid id="GridPersons" runat="server" CssClass="Normal" AutoGenerateColumns="false" DataKeyField="Value" ShowHeader="false">
	<Columns>
		<asp:BoundColumn DataField="Text" />
		<asp:ButtonColumn CommandName="Remove" Text="X" />
	</Columns>
</asp:DataGrid>
