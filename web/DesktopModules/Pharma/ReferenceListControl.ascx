<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.ReferenceListControl" %>
<asp:DataGrid id="dgReferences" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="ReferenceType" />
		<asp:BoundColumn DataField="FromContact" />
		<asp:BoundColumn DataField="CreatedDate" DataFormatString="{0:d}" />
	</Columns>
</asp:DataGrid>
