<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.IFRAME" %>
<%@ Register TagPrefix="crm" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<crm:Title id="Title1" runat="server" />
