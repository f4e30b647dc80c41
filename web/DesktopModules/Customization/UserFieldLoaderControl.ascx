<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Customization.UserFieldLoaderControl" %>
<asp:Label id="DescriptionLabel" runat="server" CssClass="UDFlabel" /> <asp:PlaceHolder id="EditorPlaceHolder" runat="server" /> <asp:Label id="ValueLabel" runat="server" CssClass="UDFValue" />
