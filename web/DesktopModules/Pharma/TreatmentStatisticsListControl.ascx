<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.TreatmentStatisticsListControl" %>
<asp:DataGrid id="dgStatistics" runat="server" AutoGenerateColumns="False" DataKeyField="Id_TreatmentStatistic" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="Drug" ReadOnly="true" />
		<asp:TemplateColumn>
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "PatientCount") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox id="TextBoxCount" runat="server" Columns="5" Text='<%# DataBinder.Eval(Container.DataItem, "PatientCount") %>' /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:BoundColumn DataField="Submitter" ReadOnly="true" />
		<asp:EditCommandColumn />
		<asp:ButtonColumn CommandName="Delete" />
	</Columns>
</asp:DataGrid>
<asp:DropDownList id="DropDownListDrug" runat="server" /> <asp:TextBox id="TextBoxPatientCount" runat="server" Columns="5" />
<asp:Button id="ButtonAdd" runat="server" CssClass="CommandButton" />
