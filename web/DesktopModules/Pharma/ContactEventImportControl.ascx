<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.ContactEventImportControl" %>
<input id="FileImport" type="file" runat="server" class="NormalTextBox" />
<asp:Button id="ButtonImport" runat="server" CssClass="CommandButton" />
<asp:Label id="LabelMessage" runat="server" CssClass="Normal" EnableViewState="false" />
