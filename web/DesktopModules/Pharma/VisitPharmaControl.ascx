<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.VisitPharmaControl" %>
<asp:Panel id="PanelPharma" runat="server" CssClass="Normal">
<table class="Normal">
	<tr><td><%= ASPNetPortal._.__["PHARMA_VisitPharma_Result"] %></td><td><asp:DropDownList id="DropDownListResult" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td valign="top"><%= ASPNetPortal._.__["PHARMA_VisitPharma_Drugs"] %></td><td>
		<asp:Repeater id="RepeaterDrugs" runat="server"><ItemTemplate>
			<input id="HiddenDrug" type="hidden" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "PrimaryKey") %>' />
			<%# DataBinder.Eval(Container.DataItem, "Name") %> <asp:TextBox id="TextBoxPercentage" runat="server" CssClass="NormalTextBox" Columns="3" /> %<br />
		</ItemTemplate></asp:Repeater></td></tr>
	<tr><td valign="top"><%= ASPNetPortal._.__["PHARMA_VisitPharma_Material"] %></td><td>
		<asp:Repeater id="RepeaterMaterial" runat="server"><ItemTemplate>
			<input id="HiddenMaterial" type="hidden" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id_Material") %>' />
			<%# DataBinder.Eval(Container.DataItem, "Name") %> (<%# DataBinder.Eval(Container.DataItem, "ActualAmount") %>) <asp:TextBox id="TextBoxHandedOut" runat="server" CssClass="NormalTextBox" Columns="3" /><br />
		</ItemTemplate></asp:Repeater>
		<asp:Repeater id="RepeaterMovements" runat="server"><ItemTemplate>
			<span class="movement"><%# DataBinder.Eval(Container.DataItem, "Material.Name") %>: <%# DataBinder.Eval(Container.DataItem, "ItemsCount") %></span><br />
		</ItemTemplate></asp:Repeater></td></tr>
</table>
<asp:Button id="ButtonSavePharma" runat="server" CssClass="CommandButton" /> <asp:Label id="LabelError" runat="server" CssClass="NormalRed" EnableViewState="false" />
</asp:Panel>
