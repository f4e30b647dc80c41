<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.HtmlModule" %>
<%@ Register TagPrefix="crm" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<crm:Title id="Title1" runat="server" EditText="Upravit" EditUrl="~/DesktopModules/EditHtml.aspx" />
<table width="100%" cellspacing="0" cellpadding="0">
	<tr><td id="HtmlHolder" runat="server" class="Normal"></td></tr>
</table>
