<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Omega.OmegaCreateInvoicingControl" %>
<%@ Register TagPrefix="crm" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" Text="Uložit" />
</div>
<div id="Content" runat="server">
<script type="text/javascript">
// The items of the request: a row is sent when Item_IsActive_<i> is true; its price is amount x unit price.
function OmegaNumber(value) { var n = parseFloat(String(value).replace(/\s/g, '').replace(',', '.')); return isNaN(n) ? 0 : n; }
function ReCount(i) {
	var price = OmegaNumber(document.getElementById('Item_Amount_' + i).value) * OmegaNumber(document.getElementById('Item_UnitPrice_' + i).value);
	document.getElementById('Item_Price_' + i).innerHTML = price.toFixed(2);
}
function AddItem() {
	for (var i = 0; i < <%= MaxNumberOfOmegaInvoicingItems %>; i++)
		if (document.getElementById('Item_IsActive_' + i).value != 'true') {
			document.getElementById('Item_IsActive_' + i).value = 'true';
			document.getElementById('Item_Row_' + i).style.display = '';
			return;
		}
}
function RemoveItem(i) { document.getElementById('Item_IsActive_' + i).value = 'false'; document.getElementById('Item_Row_' + i).style.display = 'none'; }
function PeriodicalChange() { document.getElementById('OmegaPeriodical').style.display = document.getElementById('<%= CheckBoxPeriodical.ClientID %>').checked ? '' : 'none'; }
</script>
<h3><%= Title %></h3>
<table class="Normal">
	<tr><td class="SubHead"><asp:Label id="LabelDescription" runat="server" Text="Popis" /></td><td colspan="3"><crm:LabelEdit id="LabelEditDescription" runat="server" /></td></tr>
	<tr><td class="SubHead">Kontaktní osoba</td><td><asp:DropDownList id="DropDownListContactPerson" runat="server" DataTextField="Name" DataValueField="Id_Contact" /></td>
		<td class="SubHead">Číslo objednávky</td><td><asp:TextBox id="TextBoxOrderNumber" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td class="SubHead"><asp:Label id="LabelDateOfExposition" runat="server" Text="Datum vystavení" /></td><td><act:DaySelector id="DaySelectorDateOfExposition" runat="server" /></td>
		<td class="SubHead"><asp:Label id="LabelDateOfTaxFilling" runat="server" Text="Datum zdanitelného plnění" /></td><td><act:DaySelector id="DaySelectorDateOfTaxFilling" runat="server" /></td></tr>
	<tr><td class="SubHead">Druh faktury</td><td><asp:DropDownList id="DropDownListInvoicingType" runat="server" DataTextField="Name" DataValueField="Id" /></td>
		<td class="SubHead">Měna</td><td><asp:DropDownList id="DropDownListCurrency" runat="server" DataTextField="Name" DataValueField="Id" /></td></tr>
	<tr><td class="SubHead">Žadatel</td><td><asp:DropDownList id="DropDownListApplicant" runat="server" DataTextField="Name" DataValueField="UserId" /></td>
		<td class="SubHead">Pravidelná fakturace</td><td><asp:CheckBox id="CheckBoxPeriodical" runat="server" /></td></tr>
	<tr id="OmegaPeriodical"><td class="SubHead">Fakturovat</td><td><asp:CheckBox id="CheckBoxPeriodicalIsActive" runat="server" /></td>
		<td class="SubHead"><asp:Label id="LabelDateOfPeriodicalBegin" runat="server" Text="Fakturovat od" /></td><td><act:DaySelector id="DaySelectorDateOfPeriodicalBegin" runat="server" /></td></tr>
</table>
<table class="Normal">
	<tr><td class="SubHead">Popis</td><td class="SubHead">Typ položky</td><td class="SubHead">Skupina</td><td class="SubHead">Počet</td><td class="SubHead">Jednotka</td><td class="SubHead">JC</td><td class="SubHead">DPH</td><td class="SubHead">Cena</td><td></td></tr>
<% for (int i = 0; i < MaxNumberOfOmegaInvoicingItems; i++) {
	global::Omega.Entities.InvoicingItem item = IsDetail && i < Invoicing.InvoicingItems.Length ? Invoicing.InvoicingItems[i] : null;
	bool active = i < NumberOfVisibleInvoicingItems;
	string disabled = IsDetail && !Invoicing.Periodical ? "disabled=\"disabled\"" : string.Empty; %>
	<tr id="Item_Row_<%= i %>"<%= active ? "" : " style=\"display:none\"" %>>
		<td><input type="hidden" id="Item_IsActive_<%= i %>" name="Item_IsActive_<%= i %>" value="<%= active ? "true" : "false" %>" /><input type="text" <%= disabled %> id="Item_Description_<%= i %>" name="Item_Description_<%= i %>" value="<%= item == null ? "" : HttpUtility.HtmlAttributeEncode(item.Description) %>" /></td>
		<td><%= string.Format(DropDownListItemType, i, disabled, 10 * i + 2) %></td>
		<td><%= string.Format(DropDownListProductGroup, i, disabled, 10 * i + 3) %></td>
		<td><input type="text" <%= disabled %> size="5" id="Item_Amount_<%= i %>" name="Item_Amount_<%= i %>" onkeyup="ReCount(<%= i %>)" value="<%= item == null ? "1" : item.Amount.ToString() %>" /></td>
		<td><%= string.Format(DropDownListUnit, i, disabled, 10 * i + 5) %></td>
		<td><input type="text" <%= disabled %> size="8" id="Item_UnitPrice_<%= i %>" name="Item_UnitPrice_<%= i %>" onkeyup="ReCount(<%= i %>)" value="<%= item == null ? "0" : item.UnitPrice.ToString() %>" /></td>
		<td><%= string.Format(DropDownListTaxRate, i, disabled, 10 * i + 7) %></td>
		<td align="right"><span id="Item_Price_<%= i %>"><%= item == null ? "" : item.Price.ToString("n") %></span></td>
		<td><a href="javascript:RemoveItem(<%= i %>)">x</a></td>
	</tr>
<% if (item != null) { %>
	<script type="text/javascript">
		document.getElementById('Item_ItemType_<%= i %>').value = '<%= item.IdItemType %>';
		document.getElementById('Item_ProductGroup_<%= i %>').value = '<%= item.IdProductGroup %>';
		document.getElementById('Item_Unit_<%= i %>').value = '<%= item.IdUnit %>';
		document.getElementById('Item_TaxRate_<%= i %>').value = '<%= item.IdTaxRate %>';
	</script>
<% } } %>
</table>
<a href="javascript:AddItem()">+ Přidat položku</a>
<script type="text/javascript">PeriodicalChange();</script>
</div>
