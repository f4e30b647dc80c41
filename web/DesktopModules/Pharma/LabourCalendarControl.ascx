<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Pharma.LabourCalendarControl" %>
<asp:DataGrid id="dgCalendar" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="Workplace" />
		<asp:BoundColumn DataField="Monday" />
		<asp:BoundColumn DataField="Tuesday" />
		<asp:BoundColumn DataField="Wednesday" />
		<asp:BoundColumn DataField="Thursday" />
		<asp:BoundColumn DataField="Friday" />
	</Columns>
</asp:DataGrid>
<asp:DropDownList id="DropDownListWorkplace" runat="server" />
<table class="Normal">
<asp:Repeater id="repDays" runat="server" EnableViewState="false">
	<ItemTemplate><tr><td><%# Container.DataItem %></td>
		<td><asp:TextBox id="TextBoxFrom1" runat="server" Columns="5" /> - <asp:TextBox id="TextBoxTo1" runat="server" Columns="5" /></td>
		<td><asp:TextBox id="TextBoxFrom2" runat="server" Columns="5" /> - <asp:TextBox id="TextBoxTo2" runat="server" Columns="5" /></td>
		<td><asp:TextBox id="TextBoxOptimalFrom" runat="server" Columns="5" /> - <asp:TextBox id="TextBoxOptimalTo" runat="server" Columns="5" /></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
