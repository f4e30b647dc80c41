<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.DocTypes" %>
<asp:DropDownList id="DropDownList1" runat="server" DataTextField="Name" DataValueField="DocumentTypeID" /><asp:Label id="TypeName" runat="server" Visible="false" />
