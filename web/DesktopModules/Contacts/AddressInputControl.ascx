<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.AddressImputControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<asp:Panel id="PanelForDiv" runat="server" />
<table class="Normal">
	<tr><td><asp:Label id="lblStreet" runat="server" /></td><td colspan="2"><asp:TextBox id="Street" runat="server" MaxLength="60" Width="300" /></td></tr>
	<tr><td><asp:Label id="lblZipCode" runat="server" /></td>
		<td><asp:TextBox id="ZipCode" runat="server" MaxLength="8" Width="60" onfocus="saveCurrentValue(this)" />
			<cc:ValidationControl id="ValidationControlZIPCode" runat="server" RegularExpression="[0-9 ]*" Display="Dynamic" /></td>
		<td><asp:TextBox id="City" runat="server" MaxLength="50" Width="200" onfocus="saveCurrentValue(this)" />
			<button id="showTownsBtn" runat="server" type="button">...</button></td></tr>
	<tr><td><asp:Label id="lblCountry" runat="server" /></td><td colspan="2"><asp:DropDownList id="CountryDropDown" runat="server" /></td></tr>
</table>
<asp:CustomValidator id="ZipCodeCityValidator" runat="server" Display="Dynamic" />
