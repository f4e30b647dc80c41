<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModuleTitle" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<table width="100%" cellspacing="0" cellpadding="0" class="ModuleTitle">
	<tr>
		<td align="left" nowrap="nowrap">
			<span id="span_ModuleTitle" runat="server">
				<asp:Label id="ModuleTitle" runat="server" CssClass="Head" EnableViewState="false" />
				<asp:Panel id="PanelEditModuleTitle" runat="server" Visible="false">
					<asp:TextBox id="TextBoxModuleTitle" runat="server" CssClass="NormalTextBox" />
					<asp:Button id="ButtonSaveTitle" runat="server" Text="OK" CssClass="CommandButton" />
					<asp:Button id="ButtonGoBack" runat="server" Text="X" CssClass="CommandButton" />
					<asp:Label id="LabelErrorMessage" runat="server" Visible="false" CssClass="NormalRed" Text="!" />
				</asp:Panel>
			</span>
		</td>
		<td id="ControlPanel" runat="server" align="right" nowrap="nowrap">
			<span id="span_ModuleTitleText" runat="server" visible="false">
				<asp:HyperLink id="EditButton" runat="server" Visible="false" CssClass="CommandButton" />
				<cc:Image id="Separator1" runat="server" ImageUrl="~/images/spacer.gif" />
				<asp:ImageButton id="HelpButton" runat="server" Visible="false" ImageUrl="~/images/PortalCss/help.gif" />
				<cc:Image id="Separator2" runat="server" ImageUrl="~/images/spacer.gif" />
				<asp:ImageButton id="ImageButtonEditModuleTitle" runat="server" ImageUrl="~/images/PortalCss/edit.gif" CommandName="title" />
				<asp:ImageButton id="ImageButtonUp" runat="server" ImageUrl="~/images/PortalCss/up.gif" CommandName="up" />
				<asp:ImageButton id="ImageButtonDown" runat="server" ImageUrl="~/images/PortalCss/down.gif" CommandName="down" />
				<cc:Image id="Separator3" runat="server" ImageUrl="~/images/spacer.gif" />
				<asp:ImageButton id="ImageButtonEditRights" runat="server" ImageUrl="~/images/PortalCss/rights.gif" />
				<cc:Image id="Separator4" runat="server" ImageUrl="~/images/spacer.gif" />
				<cc:ImageButtonExtended id="ImageButtonExtendedDelete" runat="server" EnabledImageUrl="~/images/delete.gif" />
				<cc:Image id="Separator5" runat="server" ImageUrl="~/images/spacer.gif" />
			</span>
		</td>
	</tr>
</table>
