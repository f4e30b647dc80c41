<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Discussion" %>
<%@ Register TagPrefix="crm" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:Title id="Title1" runat="server" />
<asp:LinkButton id="AddNewThread" runat="server" CssClass="CommandButton">Nové téma</asp:LinkButton>
<asp:HyperLink id="HyperLinkForBookmark" runat="server" Visible="false" />
<asp:DataList id="TopLevelList" runat="server" DataKeyField="Parent" ItemStyle-CssClass="Normal" Width="100%">
	<ItemTemplate>
		<a name='<%# DiscussionLinkConst + DataBinder.Eval(Container.DataItem, "ItemID") %>'></a>
		<cc:ImageButtonExtended id="btnSelect" runat="server" ImageUrl='<%# NodeImage(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "ChildCount"))) %>' CommandName="select" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' AlternateText="Rozbalit" />
		<cc:ImageButtonExtended id="btnDelete" runat="server" EnabledImageUrl="~/images/delete.gif" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' AlternateText="Smazat" />
		<asp:LinkButton id="Hyperlink1" runat="server" OnClick="addNewMessage" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' CssClass="ItemTitle"><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Title"))) %></asp:LinkButton>
		<span class="Normal">(<%# DataBinder.Eval(Container.DataItem, "UserName") %>, <%# DataBinder.Eval(Container.DataItem, "CreatedDate", "{0:d}") %>, odpovědí: <%# DataBinder.Eval(Container.DataItem, "ChildCount") %>)</span>
	</ItemTemplate>
	<SelectedItemTemplate>
		<a name='<%# DiscussionLinkConst + DataBinder.Eval(Container.DataItem, "ItemID") %>'></a>
		<cc:ImageButtonExtended id="btnCollapse" runat="server" EnabledImageUrl="~/images/up.gif" CommandName="collapse" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' AlternateText="Sbalit" />
		<cc:ImageButtonExtended id="btnDelete" runat="server" EnabledImageUrl="~/images/delete.gif" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' AlternateText="Smazat" />
		<asp:LinkButton id="Hyperlink1" runat="server" OnClick="addNewMessage" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' CssClass="ItemTitle"><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Title"))) %></asp:LinkButton>
		<span class="Normal">(<%# DataBinder.Eval(Container.DataItem, "UserName") %>, <%# DataBinder.Eval(Container.DataItem, "CreatedDate", "{0:d}") %>)</span>
		<div class="Normal"><%# BodyMessage(200, Convert.ToString(DataBinder.Eval(Container.DataItem, "Body"))) %>
		<cc:ImageButtonExtended id="btnShowMessage" runat="server" ImageUrl="~/images/plusD.gif" CommandName="ShowMessage" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' Visible="<%# IsImgVisible %>" AlternateText="Celý text" /></div>
		<asp:DataList id="DetailList" runat="server" ItemStyle-CssClass="Normal">
			<ItemTemplate>
				<div style='padding-left:<%# 20 * Convert.ToInt32(DataBinder.Eval(Container.DataItem, "Level")) %>px'>
				<a name='<%# DiscussionLinkConst + DataBinder.Eval(Container.DataItem, "ItemID") %>'></a>
				<asp:LinkButton id="HyperlinkReply" runat="server" OnClick="addNewMessage" CommandName="top" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "ItemID") %>' CssClass="ItemTitle"><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Title"))) %></asp:LinkButton>
				<span class="Normal">(<%# DataBinder.Eval(Container.DataItem, "UserName") %>, <%# DataBinder.Eval(Container.DataItem, "CreatedDate", "{0:d}") %>)</span>
				<asp:HyperLink id="DeleteLink" runat="server" Visible="<%# butDeleteVisible %>" ImageUrl="~/images/PortalCss/delete.gif" Text="Smazat" NavigateUrl='<%# "~/DesktopModules/DiscussionDeleteMessage.aspx?itemID=" + DataBinder.Eval(Container.DataItem, "ItemID") + "&tabID=" + TabId + "&highlightTabId=" + highlightTabId %>' />
				<div class="Normal"><%# BodyMessage(200, Convert.ToString(DataBinder.Eval(Container.DataItem, "Body"))) %></div>
				</div>
			</ItemTemplate>
		</asp:DataList>
	</SelectedItemTemplate>
</asp:DataList>
