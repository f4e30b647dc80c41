<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.LoggedUserInfo" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<portal:Title id="Title1" runat="server" />
<table class="Normal">
	<tr><td>Uživatel:</td><td><%= Server.HtmlEncode(Context.User.Identity.Name) %></td></tr>
	<tr><td>Aktivní role:</td><td><%= Server.HtmlEncode(ActiveRoles) %></td></tr>
	<tr><td>Role portálu:</td><td><%= Server.HtmlEncode(AllRoles) %></td></tr>
	<tr><td>Administrátor:</td><td><%= Server.HtmlEncode(Admin) %></td></tr>
</table>
