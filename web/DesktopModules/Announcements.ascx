<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Announcements" %>
<%@ Register TagPrefix="crm" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<crm:Title id="Title1" runat="server" EditText="Přidat" EditUrl="~/DesktopModules/EditAnnouncements.aspx" />
<span id="InactiveAnnouncementsTitleStyleSpan" runat="server" class="InactiveItemTitle" visible="false"></span>
<span id="InactiveAnnouncementsDescriptionStyleSpan" runat="server" class="InactiveNormal" visible="false"></span>
<asp:Repeater id="myRepeater" runat="server">
	<ItemTemplate>
		<div id="ItemDiv" runat="server">
			<asp:HyperLink id="editLink" runat="server" Visible="<%# enableEditButtons %>" ImageUrl="~/images/PortalCss/edit.gif" Text="Upravit" NavigateUrl='<%# "~/DesktopModules/EditAnnouncements.aspx?ItemId=" + DataBinder.Eval(Container.DataItem, "ItemID") + "&mid=" + ModuleId + "&tabid=" + TabId %>' />
			<asp:ImageButton id="authorizeButton" runat="server" Visible='<%# enableEditButtons && !Convert.ToBoolean(DataBinder.Eval(Container.DataItem, "AuthStatus")) %>' ImageUrl="~/images/PortalCss/rights.gif" AlternateText="Schválit" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' />
		</div>
		<span id="TitleSpan" runat="server" class="ItemTitle"><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Title"))) %></span>
		<span class="Normal"><%# DataBinder.Eval(Container.DataItem, "VisibleFrom", "{0:d}") %> - <%# DataBinder.Eval(Container.DataItem, "ExpireDate", "{0:d}") %></span><br />
		<span id="DescriptionSpan" runat="server" class="Normal"><%# DataBinder.Eval(Container.DataItem, "Description") %></span>
		<asp:HyperLink id="moreLink" runat="server" CssClass="Normal" Text="více..." NavigateUrl='<%# DataBinder.Eval(Container.DataItem, "MoreLink") %>' Visible='<%# Convert.ToString(DataBinder.Eval(Container.DataItem, "MoreLink")).Length > 0 %>' /><br /><br />
	</ItemTemplate>
</asp:Repeater>
<asp:Button id="ShowAll" runat="server" Text="Zobrazit vše" CssClass="CommandButton" />
