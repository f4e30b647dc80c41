<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.AdminContactDivisionControl" %>
<%@ Register TagPrefix="uc" TagName="ListItemEditor" Src="~/DesktopModules/Customization/ListItemEditor.ascx" %>
<asp:DataGrid id="GridItems" runat="server" AutoGenerateColumns="false" DataKeyField="Key" CssClass="Normal">
	<Columns>
		<asp:ButtonColumn CommandName="Select" DataTextField="Value" />
		<asp:BoundColumn DataField="IsActive" />
	</Columns>
</asp:DataGrid>
<uc:ListItemEditor id="ItemEditor" runat="server" />
<asp:Label id="LabelMessage" runat="server" CssClass="NormalRed" />
