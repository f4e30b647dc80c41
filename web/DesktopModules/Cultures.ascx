<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.Cultures" ChangeCultureOnlyForCurrentPage="false" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<portal:Title id="Title1" runat="server" />
<asp:Repeater id="Repeater1" runat="server">
	<ItemTemplate><asp:ImageButton id="select" runat="server" ImageUrl="~/images/PortalCss/spacer.gif" AlternateText='<%# DataBinder.Eval(Container.DataItem, "DisplayName") %>' /><asp:Image id="ImageInActive" runat="server" ImageUrl="~/images/PortalCss/spacer.gif" /><span class="Normal"><%# DataBinder.Eval(Container.DataItem, "DisplayName") %></span> </ItemTemplate>
</asp:Repeater>
<asp:Label id="LabelInfoMessage" runat="server" Visible="false" CssClass="Normal">Žádný jazyk není k dispozici.</asp:Label>
