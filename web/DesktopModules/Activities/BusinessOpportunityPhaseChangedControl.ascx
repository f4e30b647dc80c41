<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.BusinessOpportunityPhaseChangedControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserField" Src="~/DesktopModules/Customization/UserFieldLoaderControl.ascx" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<table class="Normal">
	<tr><td><%= _["ACTIVITIES_BusinessOpportunityDetail_CancelationReason"] %></td><td><asp:DropDownList id="Reason" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td></td><td><asp:TextBox id="Description" runat="server" TextMode="MultiLine" Rows="3" Columns="50" CssClass="NormalTextBox" /></td></tr>
	<tr><td></td><td><asp:CheckBox id="CheckBoxCancelActivities" runat="server" /> <%= _["Activities_BOPhaseChanged_CancelActivities"] %></td></tr>
</table>
<asp:Label id="LabelContractInfo" runat="server" CssClass="NormalRed" Visible="false" />
<uc:UserField id="UserFieldContractName" runat="server" ColumnName="ContractName" /><br id="Br1" runat="server" visible="false" />
<uc:UserField id="UserFieldDivision" runat="server" ColumnName="Division" /><br id="Br2" runat="server" visible="false" />
<uc:UserField id="UserFieldContractAmount" runat="server" ColumnName="ContractAmount" /><br id="Br3" runat="server" visible="false" />
<uc:UserField id="UserFieldContractInvoicing" runat="server" ColumnName="ContractInvoicing" /><br id="Br4" runat="server" visible="false" />
<uc:UserField id="UserFieldContractInvoicingAmount" runat="server" ColumnName="ContractInvoicingAmount" /><br id="Br5" runat="server" visible="false" />
<uc:UserField id="UserFieldContractRisk" runat="server" ColumnName="ContractRisk" /><br id="Br6" runat="server" visible="false" />
<uc:UserField id="UserFieldContractStartDate" runat="server" ColumnName="ContractStartDate" /><br id="Br7" runat="server" visible="false" />
<uc:UserField id="UserFieldContractEndDate" runat="server" ColumnName="ContractEndDate" /><br id="Br8" runat="server" visible="false" />
<uc:UserField id="UserFieldContractStartWorkDate" runat="server" ColumnName="ContractStartWorkDate" /><br id="Br9" runat="server" visible="false" />
<uc:UserField id="UserFieldContractEndWorkDate" runat="server" ColumnName="ContractEndWorkDate" /><br id="Br10" runat="server" visible="false" />
<div class="Normal"><asp:CheckBox id="CheckBoxCreateTask" runat="server" /> <%= _["Activities_BOPhaseChanged_CreateTask"] %></div>
<table id="TableTask" runat="server" class="Normal">
	<tr><td><asp:Label id="LabelDeadLine" runat="server"><%= _["Activities_BOPhaseChanged_DeadLine"] %></asp:Label></td><td><act:DaySelector id="DaySelectorDeadLine" runat="server" /></td></tr>
	<tr><td><%= _["Activities_BOPhaseChanged_TaskText"] %></td><td><cc:TextAreaControl id="TextAreaControlTaskText" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
		<asp:RequiredFieldValidator id="reqTaskText" runat="server" ControlToValidate="TextAreaControlTaskText" Display="Dynamic" CssClass="NormalRed" />
		<asp:RequiredFieldValidator id="reqTaskTextStar" runat="server" ControlToValidate="TextAreaControlTaskText" Display="Dynamic" CssClass="NormalRed" ErrorMessage="*" /></td></tr>
</table>
<div class="Normal"><asp:CheckBox id="CheckBoxCreateProject" runat="server" /> <%= _["Activities_BOPhaseChanged_CreateProject"] %></div>
<table id="TableProject" runat="server" class="Normal">
	<tr><td><asp:Label id="LabelName" runat="server" /></td><td><uc:LabelEdit id="NameLabelEdit" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelBudget" runat="server" /></td><td><uc:LabelEdit id="BudgetLabelEdit" runat="server" /></td></tr>
	<tr id="tdPrimaryGroup" runat="server"><td><%= _["Activities_BOPhaseChanged_PrimaryGroup"] %></td><td><asp:DropDownList id="DropDownListGroups" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" />
