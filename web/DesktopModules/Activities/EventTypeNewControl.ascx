<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.EventTypeNewControl" %>
<table class="Normal">
	<tr><td><%= _["ACTIVITIES_EventTypeNew_Name"] %></td><td><asp:TextBox id="txtName" runat="server" CssClass="NormalTextBox" Columns="40" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EventTypeNew_Description"] %></td><td><asp:TextBox id="txtDescription" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EventTypeNew_Kind"] %></td><td><asp:DropDownList id="lbKind" runat="server" CssClass="NormalTextBox">
		<asp:ListItem Value="0">Událost</asp:ListItem><asp:ListItem Value="1">Úkol</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" Text="OK" CssClass="CommandButton" /> <asp:Label id="lblMessage" runat="server" CssClass="NormalRed" />
