<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.admin.FolderRoles" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="portal" TagName="Folders" Src="~/DesktopModules/Documents/Folders.ascx" %>
<portal:Title id="Title1" runat="server" />
<table class="Normal" cellpadding="4">
	<tr valign="top">
		<td><portal:Folders id="folders" runat="server" /></td>
		<td><fieldset id="Rights" runat="server">
			<b><%= _["FOLDERROLES_Read"] %></b><asp:CheckBoxList id="readRoles" runat="server" CssClass="Normal" RepeatColumns="2" />
			<b><%= _["FOLDERROLES_Write"] %></b><asp:CheckBoxList id="writeRoles" runat="server" CssClass="Normal" RepeatColumns="2" />
			<b><%= _["FOLDERROLES_Admin"] %></b><asp:CheckBoxList id="adminRoles" runat="server" CssClass="Normal" RepeatColumns="2" />
			<asp:LinkButton id="saveBtn" runat="server" CssClass="CommandButton" Text='<%# _["FOLDERROLES_Save"] %>' />
			<asp:LinkButton id="setDefault" runat="server" CssClass="CommandButton" Text='<%# _["FOLDERROLES_SetDefault"] %>' />
		</fieldset></td>
	</tr>
</table>
