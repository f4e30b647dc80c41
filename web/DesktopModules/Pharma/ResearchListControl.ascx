<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.ResearchListControl" %>
<asp:HyperLink id="LinkNewResearch" runat="server" CssClass="CommandButton" />
<asp:DataGrid id="dgResearches" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:TemplateColumn><ItemTemplate><a href="<%# EditUrl(DataBinder.Eval(Container.DataItem, "PrimaryKey")) %>"><%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %></a></ItemTemplate></asp:TemplateColumn>
		<asp:BoundColumn DataField="Owner" />
		<asp:BoundColumn DataField="Budget" DataFormatString="{0:n}" />
		<asp:TemplateColumn><ItemTemplate><%# StateText(DataBinder.Eval(Container.DataItem, "State")) %></ItemTemplate></asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
