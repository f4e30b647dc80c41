<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.Researches.ResearchDoctorEditControl" %>
<asp:HyperLink id="LinkResearch" runat="server" CssClass="CommandButton" />
<asp:Panel id="PanelNew" runat="server">
	<table class="Normal">
		<tr><td><%= Text("PHARMA_ResearchDoctorEdit_Doctor") %></td><td><asp:TextBox id="TextBoxSearch" runat="server" /> <asp:Button id="ButtonFind" runat="server" CssClass="CommandButton" /></td></tr>
		<tr><td></td><td><asp:DropDownList id="DropDownListPerson" runat="server" /> <asp:Button id="ButtonCreate" runat="server" CssClass="CommandButton" /></td></tr>
	</table>
</asp:Panel>
<asp:Panel id="PanelDoctor" runat="server">
	<table class="Normal">
		<tr><td><%= Text("PHARMA_ResearchDoctorEdit_Doctor") %></td><td><asp:Label id="LabelDoctor" runat="server" /></td></tr>
		<tr><td><%= Text("PHARMA_Research_State") %></td><td><asp:Label id="LabelState" runat="server" /> <asp:Button id="ButtonCloseDoctor" runat="server" CssClass="CommandButton" /></td></tr>
	</table>
	<h3 class="Head"><%= Text("PHARMA_ResearchDoctorEdit_Patients") %></h3>
	<asp:DataGrid id="dgPatients" runat="server" AutoGenerateColumns="False" DataKeyField="PrimaryKey" CssClass="Normal">
		<Columns>
			<asp:BoundColumn DataField="Name" />
			<asp:TemplateColumn><ItemTemplate><%# UnitsText(DataBinder.Eval(Container.DataItem, "PatientUnitsIds")) %></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="PrimaryKey" Visible="false" />
			<asp:ButtonColumn CommandName="DeletePatient" />
		</Columns>
	</asp:DataGrid>
	<asp:Panel id="PanelNewPatient" runat="server">
		<asp:TextBox id="TextBoxPatient" runat="server" Columns="30" />
		<asp:CheckBoxList id="CheckBoxListUnits" runat="server" RepeatDirection="Horizontal" CssClass="Normal" />
		<asp:Button id="ButtonAddPatient" runat="server" CssClass="CommandButton" />
	</asp:Panel>
</asp:Panel>
<asp:Label id="LabelError" runat="server" CssClass="NormalRed" EnableViewState="false" />
