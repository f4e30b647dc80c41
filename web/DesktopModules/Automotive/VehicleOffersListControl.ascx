<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Automotive.VehicleOffersListControl" %>
<asp:DataGrid id="OffersGrid" runat="server" AutoGenerateColumns="true" CssClass="Normal" Width="100%" />
