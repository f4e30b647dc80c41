<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.Registers.MapRegisterService" %>
<html><body><asp:Label id="LabelMessage" runat="server" CssClass="Normal" /></body></html>
