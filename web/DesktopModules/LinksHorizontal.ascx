<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.LinksHorizontal" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<portal:Title id="Title1" runat="server" EditText="Přidat odkaz" EditUrl="~/DesktopModules/EditLinks.aspx" />
<asp:DataList id="myDataList" runat="server" RepeatDirection="Horizontal" CellPadding="4" EnableViewState="false">
	<ItemTemplate><asp:HyperLink id="editLink" runat="server" ImageUrl="~/images/PortalCss/edit.gif" NavigateUrl='<%# "~/DesktopModules/EditLinks.aspx?ItemID=" + DataBinder.Eval(Container.DataItem, "ItemID") + "&mid=" + ModuleId %>' /><asp:HyperLink id="HyperLinkURL" runat="server" CssClass='<%# HyperlinkCssClass %>' Height='<%# HyperlinkHeight %>' Text='<%# DataBinder.Eval(Container.DataItem, "Title") %>' NavigateUrl='<%# DataBinder.Eval(Container.DataItem, "ComposedUrl") %>' Target='<%# DataBinder.Eval(Container.DataItem, "target") %>' /></ItemTemplate>
</asp:DataList>
