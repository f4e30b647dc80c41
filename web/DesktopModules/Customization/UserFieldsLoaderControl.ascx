<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Customization.UserFieldsLoaderControl" %>
<div id="MainUDFDIV" runat="server"></div>
<% if (DisplayMode == Dorledex.DesktopModules.Customization.DisplayMode.Display && EntityKey != null && ControlsList.Count > 0) { %><a class="CommandButton" href="<%= Dorledex.DesktopModules.Customization.EditUserFields.GetRedirectURL(EntityKey, Request.RawUrl) %>"><%= ASPNetPortal._.__["CUSTOMIZATION_UserFields_Edit"] %></a><% } %>
