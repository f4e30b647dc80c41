<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Customization.UserFieldsLoaderControl" %>
<div id="MainUDFDIV" runat="server"></div>
