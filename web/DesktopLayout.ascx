<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopLayout" %>
<%@ Register TagPrefix="crm" TagName="Banner" Src="~/DesktopPortalBanner.ascx" %>
<%@ Register TagPrefix="crm" TagName="Navigation" Src="~/FirmsNavigation.ascx" %>
<crm:Banner id="SiteHeader" runat="server" />
<div id="CRMNavigation" runat="server"></div>
<crm:Navigation id="Navigation" runat="server" />
<!-- DesktopLayout end -->
