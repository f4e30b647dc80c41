<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.ReferenceListControl" %>
<asp:DataGrid id="dgReferences" runat="server" AutoGenerateColumns="False" DataKeyField="id_Reference" CssClass="Normal">
	<Columns>
		<asp:BoundColumn DataField="ReferenceType" />
		<asp:BoundColumn DataField="FromContact" />
		<asp:BoundColumn DataField="CreatedDate" DataFormatString="{0:d}" />
		<asp:ButtonColumn CommandName="Delete" />
	</Columns>
</asp:DataGrid>
<asp:DropDownList id="DropDownListType" runat="server" />
<asp:TextBox id="TextBoxFrom" runat="server" /> <asp:Button id="ButtonFind" runat="server" CssClass="CommandButton" />
<asp:DropDownList id="DropDownListFrom" runat="server" /> <asp:Button id="ButtonAdd" runat="server" CssClass="CommandButton" />
<asp:Label id="LabelError" runat="server" CssClass="NormalRed" EnableViewState="false" />
