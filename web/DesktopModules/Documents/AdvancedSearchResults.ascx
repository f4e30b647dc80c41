<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.AdvancedSearchResults" %>
<asp:Label id="NoResults" runat="server" CssClass="Normal" Visible="false" Text="Žádné dokumenty nenalezeny." />
<asp:DataGrid id="ResultsGrid" runat="server" AutoGenerateColumns="false" CssClass="Normal" Visible="false">
	<Columns>
		<asp:HyperLinkColumn DataTextField="FileFriendlyName" DataNavigateUrlField="ItemID" DataNavigateUrlFormatString="~/DesktopModules/Documents/ViewDocument.aspx?DocumentID={0}" HeaderText="Dokument" />
		<asp:BoundColumn DataField="Description" HeaderText="Popis" />
		<asp:BoundColumn DataField="ContactName" HeaderText="Kontakt" />
		<asp:BoundColumn DataField="CreatedByUser" HeaderText="Autor" />
		<asp:BoundColumn DataField="CreatedDate" HeaderText="Vytvořeno" DataFormatString="{0:d}" />
	</Columns>
</asp:DataGrid>
