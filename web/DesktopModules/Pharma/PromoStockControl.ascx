<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.PromoStockControl" %>
<asp:DataGrid id="dgStock" runat="server" AutoGenerateColumns="False" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="UserName" />
		<asp:BoundColumn DataField="Name" />
		<asp:BoundColumn DataField="ActualAmount" />
	</Columns>
</asp:DataGrid>
<asp:Panel id="PanelMovement" runat="server">
	<asp:DropDownList id="DropDownListMaterial" runat="server" /> <asp:TextBox id="TextBoxCount" runat="server" Columns="5" />
	<asp:Button id="ButtonMove" runat="server" CssClass="CommandButton" /> <asp:Label id="LabelError" runat="server" CssClass="NormalRed" EnableViewState="false" />
</asp:Panel>
