<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessOpportunityContractDetailControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="UserField" Src="~/DesktopModules/Customization/UserFieldLoaderControl.ascx" %>
<div id="Toolbar" runat="server" class="Toolbar"><cc:GoBackButtonControl id="GoBackButton" runat="server" class="CommandButton" value="&lt;&lt;" /></div>
<div id="Content" runat="server" class="Normal">
	<uc:UserField id="UserFieldContractName" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractName" /><br />
	<uc:UserField id="UserFieldDivision" runat="server" DisplayMode="DisableWithDescription" ColumnName="Division" /><br />
	<uc:UserField id="UserFieldContractAmount" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractAmount" /><br />
	<uc:UserField id="UserFieldContractInvoicing" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractInvoicing" /><br />
	<uc:UserField id="UserFieldContractInvoicingAmount" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractInvoicingAmount" /><br />
	<uc:UserField id="UserFieldContractRisk" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractRisk" /><br />
	<uc:UserField id="UserFieldContractStartDate" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractStartDate" /><br />
	<uc:UserField id="UserFieldContractEndDate" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractEndDate" /><br />
	<uc:UserField id="UserFieldContractStartWorkDate" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractStartWorkDate" /><br />
	<uc:UserField id="UserFieldContractEndWorkDate" runat="server" DisplayMode="DisableWithDescription" ColumnName="ContractEndWorkDate" />
	<% if (Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.ZakazkyBO)) { %><br /><a class="CommandButton" href="<%= Dorledex.DesktopModules.Customization.EditUserFields.GetRedirectURL(new Ixleria.Core.KeyEntity(Request["IdBusinessOpportunity"], Ixleria.Core.ExternalTypes.BONameContract), Request.RawUrl) %>"><%= ASPNetPortal._.__["CUSTOMIZATION_UserFields_Edit"] %></a><% } %>
</div>
