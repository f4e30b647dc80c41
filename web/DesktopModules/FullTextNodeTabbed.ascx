<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.FullTextNodeTabbed" %>
<asp:DataGrid id="DataGridNode" runat="server" AutoGenerateColumns="false" ShowHeader="false" BorderWidth="0" CellPadding="2" Width="100%" EnableViewState="false">
	<Columns><asp:TemplateColumn><ItemTemplate>
		<span class="SubHead"><%# DataBinder.Eval(Container.DataItem, "Title") %></span>
		<asp:Label id="LabelCreatedDate" runat="server" CssClass="Normal" Visible="false" Text="vytvořeno {0}" />
		<asp:Label id="LabelCreatedBy" runat="server" CssClass="Normal" Visible="false" Text="({0})" />
		<asp:Label id="LabelModifiedDate" runat="server" CssClass="Normal" Visible="false" Text="změněno {0}" />
		<asp:Label id="LabelModifiedBy" runat="server" CssClass="Normal" Visible="false" Text="({0})" />
		<div class="Normal"><%# DataBinder.Eval(Container.DataItem, "Description") %></div>
	</ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
