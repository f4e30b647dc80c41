<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.MergeContactsContact" %>
<%@ Register TagPrefix="cl" Namespace="Ixleria.Torlafen.Contacts.WebControls" Assembly="Dorledex" %>
<table class="Normal">
	<tr><td colspan="2" class="Head"><asp:Label id="lblCaption" runat="server" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="lblContactHeader" runat="server" /></td>
		<td><cl:ContactLabel id="clContactName" runat="server" />
			<asp:HyperLink id="hlContactChooser" runat="server" NavigateUrl="#">...</asp:HyperLink>
			<input type="hidden" id="hfChoosedContact" runat="server" />
			<asp:Button id="btnAssign" runat="server" style="display:none" CausesValidation="false" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="lblStreet" runat="server" /></td><td><asp:Label id="lblStreetValue" runat="server" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="lblCity" runat="server" /></td><td><asp:Label id="lblCityValue" runat="server" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="lblZIPCode" runat="server" /></td><td><asp:Label id="lblZIPCodeValue" runat="server" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="lblCountry" runat="server" /></td><td><asp:Label id="lblCountryValue" runat="server" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="lblPhone" runat="server" /></td><td><asp:Label id="lblPhoneValue" runat="server" /></td></tr>
</table>
