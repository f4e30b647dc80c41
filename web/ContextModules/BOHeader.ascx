<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.BOHeader" %>
<%@ Register TagPrefix="uc" TagName="WebServiceTextBox" Src="~/Components/UserControls/WebServiceTextBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="WebServiceDropDown" Src="~/Components/UserControls/WebServiceDropDown.ascx" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<script type="text/javascript">
	// a date chosen in the header's day selector is stored through its hidden web-service box
	function BOHeader_SetDate(input, boxId) {
		var box = document.getElementById(boxId);
		if (box != null && box.value != input.value) { box.value = input.value; if (box.onchange) box.onchange(); }
	}
	function BOHeader_SetExpectedContractDate(input, boxId, phaseId) { BOHeader_SetDate(input, boxId); }
	function BOHeader_SetExpectedLaunchDate(input, boxId, phaseId) { BOHeader_SetDate(input, boxId); }
	// a changed phase opens the phase-change window (reason, task, project) when BO_ChangePhaseAlert is set
	function BOHeader_PhaseChanged(dropDown) { <%= ChangePhaseAlert ? ShowModalDlgJs : "" %> }
</script>
<asp:Panel id="PanelBOHeader" runat="server">
<table class="Normal"><tr>
	<td><asp:HyperLink id="HyperLinkBOName" runat="server" CssClass="ItemTitle" /></td>
	<td><uc:WebServiceDropDown id="DropDownListBOInternalPhase" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveInternalPhase" OnClientChange="BOHeader_PhaseChanged" />
		<asp:DropDownList id="DropDownListBOPhase" runat="server" Visible="false" /></td>
	<td><asp:Label id="lbltxtExpectedReceipts" runat="server" Text='<%# ASPNetPortal._.__["BO_BOlist_ExpectedReceipts"] %>' /></td>
	<td><uc:WebServiceTextBox id="WebServiceTextBoxExpectedReceipts" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveExpectedReceipts" /></td>
	<td><asp:Label id="lblExpectedContractCosts" runat="server" Text='<%# ASPNetPortal._.__["BO_Header_ExpectedCosts"] %>' /></td>
	<td><uc:WebServiceTextBox id="WebServiceTextBoxExpectedCosts" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveExpectedCosts" /></td>
	<td><asp:Label id="percentageLabel" runat="server" Text='<%# ASPNetPortal._.__["BO_BOlist_SuccessProbability"] %>' /></td>
	<td><uc:WebServiceTextBox id="WebServiceTextBoxSuccessProbability" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveSuccessProbability" /> %</td>
	<td><asp:Label id="lblBackPayInPercent" runat="server" /></td>
	<td id="tdWebServiceTextBoxBackPayInPercent" runat="server"><uc:WebServiceTextBox id="WebServiceTextBoxBackPayInPercent" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveBackPayInPercent" /></td>
	<td id="tdAdvancePayInPercent" runat="server"><asp:TextBox id="txtAdvancePayInPercent" runat="server" CssClass="NormalTextBox" Columns="3" />
		<asp:RangeValidator id="RangeValidatorAdvancePayInPercent" runat="server" ControlToValidate="txtAdvancePayInPercent" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage='<%# ASPNetPortal._.__["BO_Header_BackPayInPercentToolTip"] %>' Display="Dynamic" /></td>
</tr><tr>
	<td></td>
	<td><asp:Label id="lblExpectedContractDate" runat="server"><%= ASPNetPortal._.__["BO_BOlist_ExpectedContractDate"] %></asp:Label></td>
	<td colspan="3"><act:DaySelector id="DaySelExpectedContractDate" runat="server" /><uc:WebServiceTextBox id="WebServiceTextBoxExpectedContractDate" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveExpectedContractDate" />
		<asp:TextBox id="txtExpectedContractDate" runat="server" Visible="false" /></td>
	<td><asp:Label id="lblExpectedLaunchDate" runat="server"><%= ASPNetPortal._.__["ACTIVITIES_BusinessOpportunityDetail_ExpectedLaunchDate"] %></asp:Label></td>
	<td colspan="3"><act:DaySelector id="DaySelectorExpectedLaunchDate" runat="server" /><uc:WebServiceTextBox id="WebServiceTextBoxExpectedLaunchDate" runat="server" WebServiceUrl="BussinessOpportunityService.asmx" WebServiceFunctionName="SaveExpectedLaunchDate" /></td>
	<td><asp:Label id="LabelIncomeRelation" runat="server" /></td>
</tr></table>
</asp:Panel>
