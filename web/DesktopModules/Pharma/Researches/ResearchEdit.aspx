<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.Researches.ResearchEdit" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<table class="Normal">
		<tr><td><%= Text("PHARMA_Research_Name") %></td><td><asp:TextBox id="TextBoxName" runat="server" Columns="50" /></td></tr>
		<tr><td><%= Text("PHARMA_Research_Owner") %></td><td><asp:TextBox id="TextBoxOwner" runat="server" Columns="50" /></td></tr>
		<tr><td><%= Text("PHARMA_Research_Budget") %></td><td><asp:TextBox id="TextBoxBudget" runat="server" Columns="12" /></td></tr>
		<tr><td><%= Text("PHARMA_Research_State") %></td><td><asp:Label id="LabelState" runat="server" /></td></tr>
		<tr><td></td><td>
			<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
			<asp:Button id="ButtonRun" runat="server" CssClass="CommandButton" />
			<asp:Button id="ButtonClose" runat="server" CssClass="CommandButton" />
			<asp:Button id="ButtonDelete" runat="server" CssClass="CommandButton" />
			<asp:Label id="LabelError" runat="server" CssClass="NormalRed" EnableViewState="false" /></td></tr>
	</table>
	<asp:Panel id="PanelParts" runat="server">
		<h3 class="Head"><%= Text("PHARMA_ResearchEdit_Sections") %></h3>
		<asp:DataGrid id="dgSections" runat="server" AutoGenerateColumns="False" DataKeyField="PrimaryKey" CssClass="Normal">
			<Columns>
				<asp:BoundColumn DataField="Representant" />
				<asp:BoundColumn DataField="Budget" DataFormatString="{0:n}" />
				<asp:TemplateColumn><ItemTemplate><%# SectionStateText(DataBinder.Eval(Container.DataItem, "State")) %></ItemTemplate></asp:TemplateColumn>
				<asp:ButtonColumn CommandName="Doctors" />
				<asp:ButtonColumn CommandName="CloseSection" />
				<asp:ButtonColumn CommandName="DeleteSection" />
			</Columns>
		</asp:DataGrid>
		<asp:DropDownList id="DropDownListRepresentant" runat="server" /> <asp:TextBox id="TextBoxSectionBudget" runat="server" Columns="12" />
		<asp:Button id="ButtonAddSection" runat="server" CssClass="CommandButton" />
		<asp:Panel id="PanelDoctors" runat="server">
			<h3 class="Head"><%= Text("PHARMA_ResearchEdit_Doctors") %></h3>
			<asp:DataGrid id="dgDoctors" runat="server" AutoGenerateColumns="False" CssClass="Normal">
				<Columns>
					<asp:TemplateColumn><ItemTemplate><a href="<%# DoctorUrl(DataBinder.Eval(Container.DataItem, "PrimaryKey")) %>"><%# Server.HtmlEncode((string)DataBinder.Eval(Container.DataItem, "Doctor")) %></a></ItemTemplate></asp:TemplateColumn>
					<asp:TemplateColumn><ItemTemplate><%# SectionStateText(DataBinder.Eval(Container.DataItem, "State")) %></ItemTemplate></asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
			<asp:HyperLink id="LinkNewDoctor" runat="server" CssClass="CommandButton" />
		</asp:Panel>
		<h3 class="Head"><%= Text("PHARMA_ResearchEdit_Units") %></h3>
		<asp:DataGrid id="dgUnits" runat="server" AutoGenerateColumns="False" DataKeyField="PrimaryKey" CssClass="Normal">
			<Columns>
				<asp:BoundColumn DataField="Name" />
				<asp:BoundColumn DataField="Amount" DataFormatString="{0:n}" />
				<asp:ButtonColumn CommandName="DeleteUnit" />
			</Columns>
		</asp:DataGrid>
		<asp:TextBox id="TextBoxUnitName" runat="server" Columns="30" /> <asp:TextBox id="TextBoxUnitAmount" runat="server" Columns="12" />
		<asp:Button id="ButtonAddUnit" runat="server" CssClass="CommandButton" />
	</asp:Panel>
</form>
</body>
</html>
