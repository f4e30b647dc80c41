<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Components.UserControls.WebServiceLookup" %>
<asp:DropDownList id="DropDownListWSChooser" runat="server" CssClass="NormalTextBox" />
