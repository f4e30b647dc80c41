<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.BusinessOpportunityDetail" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<%@ Register TagPrefix="uc" TagName="Permissions" Src="~/Components/UserControls/Permissions.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserFieldsLoaderControl" Src="~/DesktopModules/Customization/UserFieldsLoaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Persons" Src="~/DesktopModules/Contacts/Persons.ascx" %>
<%@ Register TagPrefix="uc" TagName="DocumentsForBO" Src="~/DesktopModules/Documents/DocumentsForBO.ascx" %>
<%@ Register TagPrefix="uc" TagName="VehicleOffersListControl" Src="~/DesktopModules/Automotive/VehicleOffersListControl.ascx" %>
<%@ Register TagPrefix="act" TagName="BOActivities" Src="~/DesktopModules/Activities/BusinessOpportunityActivities.ascx" %>
<cc:Panel id="PanelFunctionButtons" runat="server">
	<asp:Button id="btnEdit" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_BusinessOpportunityDetail_Edit"] %>' />
	<asp:Button id="btnDelete" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_BusinessOpportunityDetail_Delete"] %>' />
	<asp:Button id="btnStorno" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_BusinessOpportunityDetail_Back"] %>' />
	<cc:ImageButtonExtended id="btnPrint" runat="server" Text="ACTIVITIES_BusinessOpportunityDetail_Print" EnabledImageUrl="~/images/print.gif" />
</cc:Panel>
<cc:TabStrip id="TabStrip1" runat="server" TargetID="MultiPage1">
	<ie:TabSeparator /><ie:Tab id="TabDetail" Text="ACTIVITIES_BusinessOpportunityDetail_TabDetail" />
	<ie:TabSeparator /><ie:Tab id="TabActivities" Text="ACTIVITIES_BusinessOpportunityDetail_TabActivities" />
	<ie:TabSeparator /><ie:Tab id="TabDocuments" Text="ACTIVITIES_BusinessOpportunityDetail_TabDocuments" />
	<ie:TabSeparator /><ie:Tab id="ContactPersonsTab" Text="ACTIVITIES_BusinessOpportunityDetail_TabContactPersons" />
	<ie:TabSeparator /><ie:Tab id="TabVehicleOffers" Text="ACTIVITIES_BusinessOpportunityDetail_TabVehicleOffers" />
	<ie:TabSeparator /><ie:Tab id="TabCustom" />
	<ie:TabSeparator />
</cc:TabStrip>
<ie:MultiPage id="MultiPage1" runat="server">
	<ie:PageView id="MpDetail" runat="server">
		<table class="Normal" width="100%">
			<tr><td class="SubHead"><%= _["BO_BOlist_Name"] %></td><td class="ItemTitle"><asp:Label id="lblName" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_Customer"] %></td><td><asp:Label id="lblCustomerName" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_ContactPersons"] %></td><td><%= ContactPersons %></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOEdit_Description"] %></td><td><asp:TextBox id="txtDescription" runat="server" Rows="4" Columns="60" CssClass="NormalTextBox" /></td></tr>
			<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_Goal"] %></td><td><asp:Label id="lblGoal" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_Phase"] %></td><td><asp:Label id="lblPhase" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_ExpectedReceipts"] %></td><td><asp:Label id="lblExpectedReceipts" runat="server" /></td></tr>
			<tr><td class="SubHead"><asp:Label id="lblBackPay" runat="server" /> / <asp:Label id="lblAdvancePay" runat="server" /></td><td></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_ExpectedContractDate"] %></td><td><asp:Label id="lblExpectedContractDate" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_ExpectedLaunchDate"] %></td><td><asp:Label id="lblExpectedLaunchDate" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_SuccessProbability"] %></td><td><asp:Label id="lblSuccessProbability" runat="server" /> %</td></tr>
			<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_Quality"] %></td><td><asp:Label id="lblQuality" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_Source"] %></td><td><asp:Label id="lblSource" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_Product"] %></td><td><asp:Label id="lblProduct" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_Area"] %></td><td><asp:Label id="lblArea" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_AccountManager"] %></td><td><asp:Label id="lblAccountManager" runat="server" /></td></tr>
			<tr><td class="SubHead"><%= _["BO_BOlist_Created"] %></td><td><asp:Label id="lblCreatedDate" runat="server" /> <asp:Label id="lblCreator" runat="server" /></td></tr>
			<tr id="TrBoModified" runat="server" visible="false"><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_Modified"] %></td><td><asp:Label id="lblLastModificationDate" runat="server" /> <asp:Label id="lblModifiedByName" runat="server" /></td></tr>
		</table>
		<asp:Panel id="PanelCancelation" runat="server">
			<table class="Normal" width="100%">
				<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_CancelationReason"] %></td><td><asp:Label id="lblMainCancelationReason" runat="server" /></td></tr>
				<tr><td></td><td><asp:TextBox id="txtCancelation" runat="server" Rows="3" Columns="60" CssClass="NormalTextBox" /></td></tr>
			</table>
		</asp:Panel>
		<uc:UserFieldsLoaderControl id="UserFieldsLoader" runat="server" />
		<uc:Permissions id="Permissions" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpActivities" runat="server"><act:BOActivities id="BOActivities" runat="server" /></ie:PageView>
	<ie:PageView id="MpDocuments" runat="server"><uc:DocumentsForBO id="DocsForBO" runat="server" /></ie:PageView>
	<ie:PageView id="page4" runat="server">
		<asp:Button id="ButtonAddPersonsToBO" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_BusinessOpportunityDetail_AddPersons"] %>' />
		<asp:Button id="ButtonRemovePersonsFromBO" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_BusinessOpportunityDetail_RemovePersons"] %>' />
		<uc:Persons id="SLCPersons" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpVehicleOffers" runat="server"><uc:VehicleOffersListControl id="VehicleOffersListControl" runat="server" /></ie:PageView>
	<ie:PageView id="MpCustomCont" runat="server"><asp:PlaceHolder id="PlaceHolderCustomCont" runat="server" /></ie:PageView>
</ie:MultiPage>
