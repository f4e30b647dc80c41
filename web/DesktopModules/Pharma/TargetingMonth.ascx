<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.TargetingMonthControl" %>
<table class="Normal">
	<tr><td><asp:DropDownList id="DropDownListYear" runat="server" /> <asp:Button id="btnSearch" runat="server" CssClass="CommandButton" CausesValidation="false" /></td></tr>
	<tr><td><asp:Label id="LabelUserIsNotRepresentant" runat="server" CssClass="NormalRed" /></td></tr>
	<tr><td><a href="<%= ResolveUrl("~/DesktopModules/Pharma/TargetingQuarter.aspx") %>" class="CommandButton"><%= _["PHARMA_TargetingMonthControl_QuarterTargeting"] %></a></td></tr>
</table>
<table class="Normal">
	<tr><td></td><td>Q1</td><td>Q2</td><td>Q3</td><td>Q4</td><td></td></tr>
	<tr><td><asp:Label id="LabelPotencialPlanText" runat="server" /></td>
		<td><asp:Label id="LabelPlanPCT1" runat="server" /></td><td><asp:Label id="LabelPlanPCT2" runat="server" /></td>
		<td><asp:Label id="LabelPlanPCT3" runat="server" /></td><td><asp:Label id="LabelPlanPCT4" runat="server" /></td>
		<td><asp:Label id="LabelPlanPCTSum" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelProductPlanText" runat="server" /></td>
		<td><asp:Label id="LabelPlanKeppra1" runat="server" /></td><td><asp:Label id="LabelPlanKeppra2" runat="server" /></td>
		<td><asp:Label id="LabelPlanKeppra3" runat="server" /></td><td><asp:Label id="LabelPlanKeppra4" runat="server" /></td>
		<td><asp:Label id="LabelPlanKeppraSum" runat="server" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" CssClass="NormalRed" />
<asp:DataGrid id="dgLister" runat="server" AutoGenerateColumns="False" DataKeyField="PK" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="Month" ReadOnly="true" />
		<asp:TemplateColumn HeaderText="MonthPlanPCT" SortExpression="MonthPlanPCT">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "MonthPlanPCT") %></ItemTemplate>
			<EditItemTemplate>
				<asp:TextBox id="txtPlanPCT" runat="server" Columns="5" Text='<%# DataBinder.Eval(Container.DataItem, "MonthPlanPCT") %>' />
				<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtPlanPCT" Display="Dynamic" ErrorMessage="*" />
				<asp:RangeValidator id="Rangevalidator1" runat="server" ControlToValidate="txtPlanPCT" Type="Integer" MinimumValue="0" MaximumValue="1000" Display="Dynamic" ErrorMessage="0 - 1000" />
			</EditItemTemplate>
		</asp:TemplateColumn>
		<asp:BoundColumn DataField="QuarterSumPCT" ReadOnly="true" />
		<asp:TemplateColumn HeaderText="MonthPlanKeppra" SortExpression="MonthPlanKeppra">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "MonthPlanKeppra") %></ItemTemplate>
			<EditItemTemplate>
				<asp:TextBox id="txtPlanKeppra" runat="server" Columns="5" Text='<%# DataBinder.Eval(Container.DataItem, "MonthPlanKeppra") %>' />
				<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtPlanKeppra" Display="Dynamic" ErrorMessage="*" />
				<asp:RangeValidator id="Rangevalidator2" runat="server" ControlToValidate="txtPlanKeppra" Type="Integer" MinimumValue="0" MaximumValue="1000" Display="Dynamic" ErrorMessage="0 - 1000" />
			</EditItemTemplate>
		</asp:TemplateColumn>
		<asp:BoundColumn DataField="QuarterSumKeppra" ReadOnly="true" />
		<asp:EditCommandColumn />
	</Columns>
</asp:DataGrid>
