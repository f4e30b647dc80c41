<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.CityInputControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<asp:Panel id="PanelForDiv" runat="server" />
<asp:Label id="lblZipCode" runat="server"><%= ASPNetPortal._.__["CONTACTS_CityInputControl_ZipCode"] %></asp:Label>
<asp:TextBox id="ZipCode" runat="server" MaxLength="8" Width="60" onfocus="this.oldValue = this.value" />
<cc:ValidationControl id="ValidationControlZIPCode" runat="server" RegularExpression="[0-9 ]*" Display="Dynamic" />
<asp:TextBox id="City" runat="server" MaxLength="50" onfocus="this.oldValue = this.value" />
<button id="showTownsBtn" runat="server" type="button">...</button>
<asp:CustomValidator id="ZipCodeCityValidator" runat="server" Display="Dynamic" ErrorMessage="*" />
<script type="text/javascript">
function <%= ClientID %>_validateFields(source, arguments) {
	arguments.IsValid = document.getElementById('<%= City.ClientID %>').value.length != 1;
}
function <%= ClientID %>_showTowns(additionalParam) {
	var ret = _OpenNewDialog(additionalParam);
	if (ret) {
		document.getElementById('<%= City.ClientID %>').value = ret[0];
		document.getElementById('<%= ZipCode.ClientID %>').value = ret[1];
	}
}
// a ZIP code typed gives its town, a town its ZIP code (several: the town picker)
function <%= ClientID %>_GetCityOrZipCode(source, GetCity) {
	var part = source.value;
	if (part.length == 0 || part == source.oldValue)
		return;
	var found = GetValueFromWebService(GetCity ? part.replace(' ', '') : part, GetCity);
	if (found.length == 1) {
		document.getElementById('<%= City.ClientID %>').value = found[0][0];
		document.getElementById('<%= ZipCode.ClientID %>').value = found[0][1];
	}
	else if (found.length > 1)
		<%= ClientID %>_showTowns('%26filter%3d' + part + '%26GetCity%3d' + GetCity);
}
</script>
