<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.SiteMap" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<portal:Title id="Title1" runat="server" />
<ie:TreeView id="TreeView1" runat="server" />
