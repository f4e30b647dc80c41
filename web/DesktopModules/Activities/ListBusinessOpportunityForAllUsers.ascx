<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.ListBusinessOpportunityForAllUsers" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SLCNewVersion.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:ImageButtonExtended id="NewItem" runat="server" Text="BO_BOlist_New" EnabledImageUrl="~/images/new.gif" />
<cc:Panel id="FunctionPanel" runat="server" Enabled="false">
	<cc:ImageButtonExtended id="EditItem" runat="server" Text="BO_BOlist_Edit" EnabledImageUrl="~/images/edit.gif" />
	<cc:ImageButtonExtended id="ShowDetail" runat="server" Text="BO_BOlist_Detail" EnabledImageUrl="~/images/properties.gif" />
</cc:Panel>
<crm:SLC id="BOGrid" runat="server" DataKeyField="PrimaryKey" MaximumOfSelectedItems="1">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="BO_BOlist_Name" />
		<cc:TrimmedBoundColumn DataField="ProductName" HeaderText="BO_BOlist_Product" />
		<cc:TrimmedHyperLinkColumn DataTextField="CustomerName" DataNavigateUrlField="CustomerRedirectUrl" HeaderText="BO_BOlist_Customer" />
		<cc:BoundColumn DataField="Phase" HeaderText="BO_BOlist_Phase" />
		<cc:BoundColumn DataField="SuccessProbability" HeaderText="BO_BOlist_SuccessProbability" DataFormatString="{0}&nbsp;%" />
		<cc:BoundColumn DataField="ExpectedContractDate" HeaderText="BO_BOlist_ExpectedContractDate" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="ExpectedReceipts" HeaderText="BO_BOlist_ExpectedReceipts" ItemStyle-HorizontalAlign="Right" />
		<cc:TrimmedBoundColumn DataField="AccountManagerName" HeaderText="BO_BOlist_AccountManager" />
		<cc:BoundColumn DataField="Area" HeaderText="BO_BOlist_Area" />
		<cc:BoundColumn DataField="LastBOActivityDate" HeaderText="BO_BOlist_LastActivity" DataFormatString="{0:d}" />
		<cc:BoundColumn DataField="CreatedDate" HeaderText="BO_BOlist_Created" DataFormatString="{0:d}" />
		<asp:BoundColumn DataField="OrderBy" Visible="false" />
		<asp:BoundColumn DataField="PhaseId" Visible="false" />
		<asp:BoundColumn DataField="PrimaryKey" Visible="false" />
	</Columns>
</crm:SLC>
