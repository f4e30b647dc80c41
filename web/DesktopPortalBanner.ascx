<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopPortalBanner" %>
<table id="GeneralHeader" width="100%" cellspacing="0" cellpadding="2">
	<tr>
		<td nowrap="nowrap">
			<asp:LinkButton id="HomeLink" runat="server" CssClass="CommandButton" CausesValidation="false">CRM</asp:LinkButton>
			<asp:HyperLink id="HyperLinkGoCRM" runat="server" CssClass="CommandButton">CRM</asp:HyperLink>
			<asp:LinkButton id="GoBack" runat="server" CssClass="CommandButton" CausesValidation="false">&lt;&lt;</asp:LinkButton>
			<asp:LinkButton id="AddToFavorites" runat="server" CssClass="CommandButton" CausesValidation="false">*</asp:LinkButton>
			<span id="administrateSpan" runat="server"><asp:LinkButton id="Administrate" runat="server" CssClass="CommandButton" CausesValidation="false">...</asp:LinkButton></span>
		</td>
		<td id="TdSpacer" runat="server" width="100%"></td>
	</tr>
	<tr>
		<td colspan="2">
			<asp:DataList id="tabs" runat="server" RepeatDirection="Horizontal" CssClass="Tabs" SelectedItemStyle-CssClass="SelectedTab" EnableViewState="false">
				<ItemTemplate><a href="javascript:GoToTab('<%# Dorledex.DesktopPortalBanner.GoToPage(((ASPNetPortal.TabStripDetails)Container.DataItem).TabId) %>?tabid=<%# ((ASPNetPortal.TabStripDetails)Container.DataItem).TabId %>')"><%# ((ASPNetPortal.TabStripDetails)Container.DataItem).TabName %></a></ItemTemplate>
			</asp:DataList>
		</td>
	</tr>
</table>
<asp:Panel id="panWaitingScreen" runat="server" Visible="false"><img src="images/PortalCss/spacer.gif" alt="" /></asp:Panel>
