<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.CallCentrum.ProcessCampaignControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="ccq" Namespace="ASPNetPortal.DesktopModules.CallCentrum" Assembly="Dorledex" %>
<script type="text/javascript">
if (!window.attachEvent) window.attachEvent = function (name, handler) { window.addEventListener(name.replace(/^on/, ''), handler); };
// dials the number through the user's CTI client (the callto: link it takes over)
function Call() { window.location.href = 'callto:' + PhoneNumberForCall.replace(/ /g, ''); }
</script>
<table class="Normal" cellpadding="2">
	<tr>
		<td><asp:DropDownList id="DropDownListCampaign" runat="server" AutoPostBack="true" CssClass="NormalTextBox" /></td>
		<td><asp:DropDownList id="DropDownListOperator" runat="server" AutoPostBack="true" CssClass="NormalTextBox" /></td>
		<td><asp:CheckBox id="CheckBoxShowBackCall" runat="server" AutoPostBack="true" /><asp:Label id="LabelShowBackCall" runat="server" /></td>
		<td><asp:Label id="LabelSummary" runat="server" /></td>
		<td><asp:TextBox id="TextBoxSearchKey" runat="server" CssClass="NormalTextBox" /><asp:Button id="ButtonSearch" runat="server" CssClass="CommandButton" /></td>
		<td><a href="<%= UrlToPhoneList %>" target="_blank" class="CommandButton">Telefonní seznam</a></td>
		<td><asp:Button id="ButtonValidNumberSearch" runat="server" CssClass="CommandButton" /><asp:Button id="ButtonBackToProcess" runat="server" CssClass="CommandButton" /></td>
	</tr>
</table>
<asp:Panel id="PanelNoContactInCampaign" runat="server"><asp:Label id="LabelNoContactInCampaign" runat="server" CssClass="Normal" /></asp:Panel>
<asp:Panel id="PanelContactInCampaign" runat="server">
<table class="Normal" cellpadding="2">
	<tr><td><asp:Label id="LabelPhoneNumber" runat="server" /></td><td><cc:ImageButtonExtended id="ImageButtonPhoneNumber" runat="server" EnabledImageUrl="~/images/ico_phone.gif" /></td><td><asp:Label id="LabelPhoneNumberLastCall" runat="server" /></td><td><asp:Label id="LabelPhoneNumberState" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelPhoneNumber2" runat="server" /></td><td><cc:ImageButtonExtended id="ImageButtonPhoneNumber2" runat="server" EnabledImageUrl="~/images/ico_phone.gif" /></td><td><asp:Label id="LabelPhoneNumber2LastCall" runat="server" /></td><td><asp:Label id="LabelPhoneNumber2State" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelPhoneNumber3" runat="server" /></td><td><cc:ImageButtonExtended id="ImageButtonPhoneNumber3" runat="server" EnabledImageUrl="~/images/ico_phone.gif" /></td><td><asp:Label id="LabelPhoneNumber3LastCall" runat="server" /></td><td><asp:Label id="LabelPhoneNumber3State" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelMobile" runat="server" /></td><td><cc:ImageButtonExtended id="ImageButtonMobile" runat="server" EnabledImageUrl="~/images/ico_phone.gif" /></td><td><asp:Label id="LabelMobileLastCall" runat="server" /></td><td><asp:Label id="LabelMobileState" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelValidNumber" runat="server" /></td><td><cc:ImageButtonExtended id="ImageButtonValidNumber" runat="server" EnabledImageUrl="~/images/ico_phone.gif" /></td><td><asp:Label id="LabelValidNumberLastCall" runat="server" /></td><td><asp:Label id="LabelValidNumberState" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelNumberOfCalls" runat="server" /></td><td colspan="3"><asp:Label id="LabelContactState" runat="server" /></td></tr>
</table>
<div id="DivValidationFunctions" runat="server">
	<asp:Label id="LabelValidNumberSearch" runat="server" /> <asp:TextBox id="TextBoxValidNumber" runat="server" CssClass="NormalTextBox" />
	<asp:Button id="ButtonValidNumberSave" runat="server" CssClass="CommandButton" /> <asp:Button id="ButtonValidNumberNotFound" runat="server" CssClass="CommandButton" />
</div>
<div id="DivCallFunctions" runat="server">
	<asp:Label id="LabelCallStatus" runat="server" />
	<asp:Button id="ImageButtonExtendedCallState1" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState2" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState3" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState4" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState5" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState6" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState7" runat="server" CssClass="CommandButton" />
	<asp:Button id="ImageButtonExtendedCallState8" runat="server" CssClass="CommandButton" />
</div>
<table class="Normal" cellpadding="2">
	<tr><td>Titul / jméno / příjmení / titul</td><td><asp:TextBox id="TextBoxDegreeBefore" runat="server" Columns="6" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxFirstName" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxLastName" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxDegreeAfter" runat="server" Columns="6" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Funkce / e-mail / fax</td><td><asp:TextBox id="TextBoxJob" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxEmail" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxFaxNumber" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Firma / právní forma</td><td><asp:TextBox id="TextBoxCompany" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxLegalForm" runat="server" Columns="8" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Ulice / číslo / PSČ / obec / okres</td><td><asp:TextBox id="TextBoxStreet" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxNumberDesc" runat="server" Columns="6" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxZIP" runat="server" Columns="6" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxCity" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxTerritory" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>IČ / DIČ / zaměstnanci / OKEČ / obrat</td><td><asp:TextBox id="TextBoxICO" runat="server" Columns="10" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxDIC" runat="server" Columns="12" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxEmployees" runat="server" Columns="6" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxOKEC" runat="server" Columns="8" CssClass="NormalTextBox" /> <asp:TextBox id="TextBoxRevenue" runat="server" Columns="10" CssClass="NormalTextBox" /></td></tr>
	<tr><td colspan="2"><asp:CheckBox id="CheckBoxContactChanged" runat="server" Text="Údaje změněny" /></td></tr>
</table>
<div id="DivQuestions" runat="server"><ccq:QuestionsControl id="Questions" runat="server" CssClass="Normal" /></div>
<div id="DivCallFunctionsOther" runat="server">
	<asp:TextBox id="TextBoxOperatorComment" runat="server" TextMode="MultiLine" Rows="3" Columns="60" CssClass="NormalTextBox" /><br />
	<asp:TextBox id="TextBoxBackCallDateTime" runat="server" CssClass="NormalTextBox" /> <asp:Button id="ButtonBackCall" runat="server" CssClass="CommandButton" />
	<asp:Button id="ButtonCloseContact" runat="server" CssClass="CommandButton" /> <asp:Button id="ButtonCloseContactInterest" runat="server" CssClass="CommandButton" />
</div>
</asp:Panel>
<asp:Button id="ButtonPrevious" runat="server" CssClass="CommandButton" /> <asp:Button id="ButtonNext" runat="server" CssClass="CommandButton" />
