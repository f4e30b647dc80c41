<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessOpportunityContractDetailControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="UserField" Src="~/DesktopModules/Customization/UserFieldLoaderControl.ascx" %>
<div id="Toolbar" runat="server" class="Toolbar"><cc:GoBackButtonControl id="GoBackButton" runat="server" class="CommandButton" value="&lt;&lt;" /></div>
<div id="Content" runat="server" class="Normal">
	<uc:UserField id="UserFieldContractName" runat="server" ColumnName="ContractName" /><br />
	<uc:UserField id="UserFieldDivision" runat="server" ColumnName="Division" /><br />
	<uc:UserField id="UserFieldContractAmount" runat="server" ColumnName="ContractAmount" /><br />
	<uc:UserField id="UserFieldContractInvoicing" runat="server" ColumnName="ContractInvoicing" /><br />
	<uc:UserField id="UserFieldContractInvoicingAmount" runat="server" ColumnName="ContractInvoicingAmount" /><br />
	<uc:UserField id="UserFieldContractRisk" runat="server" ColumnName="ContractRisk" /><br />
	<uc:UserField id="UserFieldContractStartDate" runat="server" ColumnName="ContractStartDate" /><br />
	<uc:UserField id="UserFieldContractEndDate" runat="server" ColumnName="ContractEndDate" /><br />
	<uc:UserField id="UserFieldContractStartWorkDate" runat="server" ColumnName="ContractStartWorkDate" /><br />
	<uc:UserField id="UserFieldContractEndWorkDate" runat="server" ColumnName="ContractEndWorkDate" />
</div>
