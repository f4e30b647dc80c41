<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.TargetingQuarterControl" %>
<table class="Normal">
	<tr><td><asp:DropDownList id="DropDownListYear" runat="server" /> <asp:Button id="ButtonShow" runat="server" CssClass="CommandButton" CausesValidation="false" />
		<asp:Label id="LabelUserIsNotRepresentant" runat="server" CssClass="NormalRed" /></td></tr>
</table>
<asp:DataGrid id="dgQuarter" runat="server" AutoGenerateColumns="False" DataKeyField="Id_Specialization" CssClass="Normal" ShowHeader="false">
	<Columns>
		<asp:BoundColumn DataField="Specialization" />
		<asp:TemplateColumn><ItemTemplate><asp:TextBox id="TextBoxQ1" runat="server" Columns="5" Visible='<%# Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[0] %>' /><asp:Label runat="server" Visible='<%# !Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[0] %>' /></ItemTemplate></asp:TemplateColumn>
		<asp:TemplateColumn><ItemTemplate><asp:TextBox id="TextBoxQ2" runat="server" Columns="5" Visible='<%# Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[1] %>' /><asp:Label runat="server" Visible='<%# !Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[1] %>' /></ItemTemplate></asp:TemplateColumn>
		<asp:TemplateColumn><ItemTemplate><asp:TextBox id="TextBoxQ3" runat="server" Columns="5" Visible='<%# Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[2] %>' /><asp:Label runat="server" Visible='<%# !Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[2] %>' /></ItemTemplate></asp:TemplateColumn>
		<asp:TemplateColumn><ItemTemplate><asp:TextBox id="TextBoxQ4" runat="server" Columns="5" Visible='<%# Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[3] %>' /><asp:Label runat="server" Visible='<%# !Editable(Container.DataItem) %>' Text='<%# ((Pharma.Entities.TargetingQuarter)Container.DataItem).PlanQuarter[3] %>' /></ItemTemplate></asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
<table class="Normal">
	<tr><td valign="top"><%= ASPNetPortal._.__["PHARMA_TargetingMonthControl_PotencialPlanName"] %>: <asp:TextBox id="TextBoxAvailablePCT" runat="server" Columns="6" />
		<asp:DataGrid id="dgYearPCT" runat="server" AutoGenerateColumns="False" DataKeyField="Id_Potential" CssClass="Normal" ShowHeader="false">
			<Columns>
				<asp:BoundColumn DataField="Potential" />
				<asp:TemplateColumn><ItemTemplate><asp:TextBox id="TextBoxPlan" runat="server" Columns="5" Visible='<%# EditableYear(Container.DataItem) %>' Text='<%# DataBinder.Eval(Container.DataItem, "Plan") %>' /><asp:Label runat="server" Visible='<%# !EditableYear(Container.DataItem) %>' Text='<%# DataBinder.Eval(Container.DataItem, "Plan") %>' /></ItemTemplate></asp:TemplateColumn>
			</Columns>
		</asp:DataGrid></td>
	<td valign="top"><%= ASPNetPortal._.__["PHARMA_TargetingMonthControl_HiProdutPlanName"] %>: <asp:TextBox id="TextBoxAvailableKeppra" runat="server" Columns="6" />
		<asp:DataGrid id="dgYearKeppra" runat="server" AutoGenerateColumns="False" DataKeyField="Id_Potential" CssClass="Normal" ShowHeader="false">
			<Columns>
				<asp:BoundColumn DataField="Potential" />
				<asp:TemplateColumn><ItemTemplate><asp:TextBox id="TextBoxPlan" runat="server" Columns="5" Visible='<%# EditableYear(Container.DataItem) %>' Text='<%# DataBinder.Eval(Container.DataItem, "Plan") %>' /><asp:Label runat="server" Visible='<%# !EditableYear(Container.DataItem) %>' Text='<%# DataBinder.Eval(Container.DataItem, "Plan") %>' /></ItemTemplate></asp:TemplateColumn>
			</Columns>
		</asp:DataGrid></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
