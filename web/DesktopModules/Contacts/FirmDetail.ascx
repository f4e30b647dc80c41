<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.FirmDetail" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<%@ Register TagPrefix="cti" Namespace="CallCentrum.CTICaller" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="ShowOnMap" Src="~/Components/UserControls/ShowOnMap.ascx" %>
<%@ Register TagPrefix="uc" TagName="Permissions" Src="~/Components/UserControls/Permissions.ascx" %>
<%@ Register TagPrefix="uc" TagName="PersonsForFirm" Src="~/DesktopModules/Contacts/PersonsForFirm.ascx" %>
<%@ Register TagPrefix="uc" TagName="FirmsWithPrimaryHQ" Src="~/DesktopModules/Contacts/FirmsWithPrimaryHQ.ascx" %>
<%@ Register TagPrefix="uc" TagName="SWProductsControl" Src="~/DesktopModules/Contacts/SWProductsControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="BusinessOpportunityCustomerList" Src="~/DesktopModules/Activities/BusinessOpportunityCustomerList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ActivitiesForCustomer" Src="~/DesktopModules/Activities/ActivitiesForCustomer.ascx" %>
<%@ Register TagPrefix="uc" TagName="BusinessOpportunityContractControl" Src="~/DesktopModules/Activities/BusinessOpportunityContractControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FirmDocument" Src="~/DesktopModules/Documents/FirmDocument.ascx" %>
<%@ Register TagPrefix="uc" TagName="AllProjectsControl" Src="~/DesktopModules/SEP/AllProjectsControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="InvoicesForFirm" Src="~/DesktopModules/MoneyS3/InvoicesForFirm.ascx" %>
<%@ Register TagPrefix="uc" TagName="FirmOrders" Src="~/DesktopModules/MoneyS3/FirmOrders.ascx" %>
<%@ Register TagPrefix="uc" TagName="CursesListControl" Src="~/DesktopModules/MoneyS3/CursesListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="InvoicesControl" Src="~/DesktopModules/Accounting/InvoicesControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="InvoicingListControl" Src="~/DesktopModules/ABRA/InvoicingListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="OmegaSentInvoicesForFirmControl" Src="~/DesktopModules/Omega/OmegaSentInvoicesForFirmControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="OmegaInvoicingListControl" Src="~/DesktopModules/Omega/OmegaInvoicingListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="BaseCampaignListControl" Src="~/DesktopModules/CallCentrum/BaseCampaignListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FirmOffersControl" Src="~/DesktopModules/PriceList/FirmOffersControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="ResourceListControl" Src="~/DesktopModules/Service/ResourceListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="VehicleForCustomerListControl" Src="~/DesktopModules/Automotive/VehicleForCustomerListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SalesStatistics" Src="~/DesktopModules/Campaigns/Reports/SalesStatistics.ascx" %>
<%@ Register TagPrefix="uc" TagName="BillListControl" Src="~/DesktopModules/Stock/BillListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserFieldsLoaderControl" Src="~/DesktopModules/Customization/UserFieldsLoaderControl.ascx" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<asp:Button id="ButtonEditFirm" runat="server" CssClass="CommandButton" CommandName="editFirm" Text='<%# _["CONTACTS_FirmDetail_ButtonEditFirm"] %>' />
	<cc:Button id="ButtonControlDelete" runat="server" class="CommandButton"><%# _["CONTACTS_FirmDetail_ButtonDelete"] %></cc:Button>
	<asp:Button id="ButtonRefresh" runat="server" CssClass="CommandButton" Text='<%# _["CONTACTS_FirmDetail_ButtonRefresh"] %>' />
	<cc:ImageButtonExtended id="ImageButtonCreateTask" runat="server" Text="CONTACTS_FirmDetail_CreateTask" />
	<cc:ImageButtonExtended id="ImageButtonCreateEvent" runat="server" Text="CONTACTS_FirmDetail_CreateEvent" />
	<cc:ImageButtonExtended id="ImageButtonCreatePhoneMessage" runat="server" Text="CONTACTS_FirmDetail_CreatePhoneMessage" />
	<cc:ImageButtonExtended id="ImageButtonDeleteEvent" runat="server" Visible="false" />
</div>
<div id="Content" runat="server">
<input type="hidden" id="HiddenSelectedBookmark" name="HiddenSelectedBookmark" />
<asp:Panel id="PanelFirmDetail" runat="server" Visible="false">
<cc:TabStrip id="TabStrip_Detail" runat="server" TargetID="MultiPage1">
	<ie:TabSeparator /><ie:Tab id="TabInformations" Text='CONTACTS_FirmDetail_TabInformations' />
	<ie:TabSeparator /><ie:Tab id="TabPersons" Text="CONTACTS_FirmDetail_TabPersons" />
	<ie:TabSeparator /><ie:Tab id="TabSubs" Text="CONTACTS_FirmDetail_TabSubs" />
	<ie:TabSeparator /><ie:Tab id="TabBOs" Text="CONTACTS_FirmDetail_TabBOs" />
	<ie:TabSeparator /><ie:Tab id="TabProjs" Text="CONTACTS_FirmDetail_TabProjs" />
	<ie:TabSeparator /><ie:Tab id="TabActivities" Text="CONTACTS_FirmDetail_TabActivities" />
	<ie:TabSeparator /><ie:Tab id="TabDocuments" Text="CONTACTS_FirmDetail_TabDocuments" />
	<ie:TabSeparator /><ie:Tab id="TabMoneyS3IncomingInvoices" Text="CONTACTS_FirmDetail_TabMoneyS3IncomingInvoices" />
	<ie:TabSeparator /><ie:Tab id="TabMoneyS3SendingInvoices" Text="CONTACTS_FirmDetail_TabMoneyS3SendingInvoices" />
	<ie:TabSeparator /><ie:Tab id="TabMoneyS3Order" Text="CONTACTS_FirmDetail_TabMoneyS3Order" />
	<ie:TabSeparator /><ie:Tab id="TabMoneyS3OutcomingOrders" Text="CONTACTS_FirmDetail_TabMoneyS3OutcomingOrders" />
	<ie:TabSeparator /><ie:Tab id="TabIssuedInvoices" Text="CONTACTS_FirmDetail_TabIssuedInvoices" />
	<ie:TabSeparator /><ie:Tab id="TabReceivedInvoices" Text="CONTACTS_FirmDetail_TabReceivedInvoices" />
	<ie:TabSeparator /><ie:Tab id="TabInvoicingABRA" Text="CONTACTS_FirmDetail_TabInvoicingABRA" />
	<ie:TabSeparator /><ie:Tab id="TabInvoicesOmega" Text="CONTACTS_FirmDetail_TabInvoicesOmega" />
	<ie:TabSeparator /><ie:Tab id="TabInvoicingOmega" Text="CONTACTS_FirmDetail_TabInvoicingOmega" />
	<ie:TabSeparator /><ie:Tab id="TabCampaigns" Text="CONTACTS_FirmDetail_TabCampaigns" />
	<ie:TabSeparator /><ie:Tab id="TabOffersList" Text="CONTACTS_FirmDetail_TabOffersList" />
	<ie:TabSeparator /><ie:Tab id="TabSISCourses" Text="CONTACTS_FirmDetail_TabSISCourses" />
	<ie:TabSeparator /><ie:Tab id="TabContracts" Text="CONTACTS_FirmDetail_TabContracts" />
	<ie:TabSeparator /><ie:Tab id="TabService" Text="CONTACTS_FirmDetail_TabService" />
	<ie:TabSeparator /><ie:Tab id="TabVehicles" Text="CONTACTS_FirmDetail_TabVehicles" />
	<ie:TabSeparator /><ie:Tab id="TabS3StartInfo" Text="CONTACTS_FirmDetail_TabS3StartInfo" />
	<ie:TabSeparator /><ie:Tab id="TabSalesStatistic" Text="CONTACTS_FirmDetail_TabSalesStatistic" />
	<ie:TabSeparator /><ie:Tab id="TabSWProducts" Text="CONTACTS_FirmDetail_TabSWProducts" />
	<ie:TabSeparator /><ie:Tab id="TabBillList" Text="CONTACTS_FirmDetail_TabBillList" />
	<ie:TabSeparator />
</cc:TabStrip>
<ie:MultiPage id="MultiPage1" runat="server">
	<ie:PageView id="MpInformations" runat="server">
		<table class="Normal" width="100%">
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_Name"] %></td><td class="ItemTitle"><asp:Label id="lblName" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_Category"] %></td><td><asp:Label id="lblCategory" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_PrimaryHQ"] %></td><td>
				<cc:LabelExtended id="LabelExtendedControlFirmsPrimaryHQ" runat="server" DefaultText="CONTACTS_FirmDetail_CS_LabelExtendedControlFirmsPrimaryHQ" />
				<asp:HyperLink id="LabelExtendedControlFirmsPrimaryHQLink" runat="server" Visible="false" />
				<cc:HyperLink id="HyperlinkChosePrimaryHQ" runat="server" NavigateUrl="~/DesktopModules/Contacts/ChoosePrimaryHQForContact.aspx?IdContact={0}&amp;mid={1}&amp;tabid={2}&amp;highlightTabId={3}"><cc:Image id="ImageChoosePrimaryHQ" runat="server" ImageUrl="~/Images/lupa2.gif" /></cc:HyperLink>
				<cc:ImageButtonExtended id="ImageButtonRemovePrimaryHQ" runat="server" Visible="false" Text="X" />
			</td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_Phone"] %></td><td><%# Contact == null || Contact.Phone == null ? "" : Contact.Phone.Number %> <cti:CTICall id="CTICallFirmPhone1" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_OfficeAddress"] %></td><td>
				<asp:Label id="lblOfficeAddressStreet" runat="server" />, <asp:Label id="lblOfficeAddressZIPCode" runat="server" /> <asp:Label id="lblOfficeAddressCity" runat="server" />, <asp:Label id="lblOfficeAddressCountry" runat="server" />
				<asp:Label id="lblOfficeAddressNote" runat="server" /> <uc:ShowOnMap id="OfficeMap" runat="server" /> <a id="CopyToClipBoardOfficeAddress" runat="server" href="#"><%# _["CONTACTS_FirmDetail_CopyAddress"] %></a>
			</td></tr>
		</table>
		<asp:Panel id="PanelResidencyAddress" runat="server">
			<table class="Normal" width="100%"><tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_ResidencyAddress"] %></td><td>
				<asp:Label id="lblResidencyAddressStreet" runat="server" />, <asp:Label id="lblResidencyAddressZIPCode" runat="server" /> <asp:Label id="lblResidencyAddressCity" runat="server" />, <asp:Label id="lblResidencyAddressCountry" runat="server" />
				<asp:Label id="lblResidencyAddressNote" runat="server" /> <uc:ShowOnMap id="ResidencyMap" runat="server" /> <a id="CopyToClipBoardResidencyAddress" runat="server" href="#"><%# _["CONTACTS_FirmDetail_CopyAddress"] %></a> <cti:CTICall id="CTICallFirmPhone2" runat="server" />
			</td></tr></table>
		</asp:Panel>
		<asp:Panel id="PanelNote" runat="server" CssClass="Normal">
			<img id="ImageSetVisibility" runat="server" HideImgSrc="/minusD.gif" ShowImgSrc="/plusD.gif" alt="" /> <%# _["CONTACTS_FirmDetail_Note"] %>
			<div style='<%# style %>'><cc:TextAreaControl id="lblNote" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="4" Columns="60" /></div>
		</asp:Panel>
		<table class="Normal">
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_Territory"] %></td><td><%# TerritoryName %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_Created"] %></td><td><%# ContactCreatedDate %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_FirmDetail_Modified"] %></td><td><%# ContactModifiedDate %></td></tr>
		</table>
		<table id="TableMoneyS3Summary" runat="server" class="Normal" visible="false"><tr>
			<td><%# _["CONTACTS_FirmDetail_SentInvoicingAll"] %></td><td><asp:Label id="SentInvoicingAllAmount" runat="server" /></td>
			<td><%# _["CONTACTS_FirmDetail_SentInvoicingOutstanding"] %></td><td><asp:Label id="SentInvoicingOutstandingAmount" runat="server" /></td>
		</tr></table>
		<table id="TableAbraSummary" runat="server" class="Normal" visible="false"><tr>
			<td><%# _["CONTACTS_FirmDetail_InvoiceYearTotal"] %></td><td><asp:Label id="LabelInvoiceYearTotal" runat="server" /></td>
			<td><%# _["CONTACTS_FirmDetail_InvoiceTotal"] %></td><td><asp:Label id="LabelInvoiceTotal" runat="server" /></td>
		</tr></table>
		<uc:UserFieldsLoaderControl id="UserFieldsLoader" runat="server" />
		<uc:Permissions id="Permissions" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpPersons" runat="server">
		<asp:Button id="ButtonAddPersonsToHQ" runat="server" CssClass="CommandButton" Text='<%# _["CONTACTS_FirmDetail_ButtonAddPersonsToHQ"] %>' />
		<cc:ImageButtonExtended id="ButtonCreatePersonWithHQ" runat="server" Text="CONTACTS_FirmDetail_ButtonCreatePersonWithHQ" />
		<cc:ImageButtonExtended id="ButtonRemovePersonsFromHQ" runat="server" Text="CONTACTS_FirmDetail_ButtonRemovePersonsFromHQ" />
		<uc:PersonsForFirm id="SLCpersons" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpSubs" runat="server">
		<asp:Button id="ButtonAddHQsToFirm" runat="server" CssClass="CommandButton" Text='<%# _["CONTACTS_FirmDetail_ButtonAddHQsToFirm"] %>' />
		<asp:Button id="ButtonRemoveHQsFromFirm" runat="server" CssClass="CommandButton" Text='<%# _["CONTACTS_FirmDetail_ButtonRemoveHQsFromFirm"] %>' />
		<asp:Button id="ButtonNewCenter" runat="server" CssClass="CommandButton" CommandName="newCenter" Text='<%# _["CONTACTS_FirmDetail_ButtonNewCenter"] %>' />
		<cc:ImageButtonExtended id="ExportToCSVImageButtonExtended" runat="server" Text="CSV" />
		<uc:FirmsWithPrimaryHQ id="firms" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpBOs" runat="server"><uc:BusinessOpportunityCustomerList id="BusinessOpportunity" runat="server" /></ie:PageView>
	<ie:PageView id="MpProjs" runat="server"><asp:Button id="ButtonShowTabs_4" runat="server" style="display:none" /><uc:AllProjectsControl id="ProjectsList" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpActivities" runat="server">
		<cc:ImageButtonExtended id="ExportActivityToCSVImageButtonExtended" runat="server" Text="CSV" />
		<uc:ActivitiesForCustomer id="Activities1" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpDocuments" runat="server"><uc:FirmDocument id="documents" runat="server" /></ie:PageView>
	<ie:PageView id="MpMoneyS3IncomingInvoices" runat="server"><asp:Button id="ButtonShowTabs_7" runat="server" style="display:none" /><uc:InvoicesForFirm id="IncomingInvoicesForFirmMoneyS3" runat="server" Incoming="true" Visible="false" /></ie:PageView>
	<ie:PageView id="MpMoneys3SendingInvoices" runat="server"><asp:Button id="ButtonShowTabs_8" runat="server" style="display:none" /><uc:InvoicesForFirm id="SendingInvoicesForFirmMoneyS3" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpMoneyS3OrdersInc" runat="server"><asp:Button id="ButtonShowTabs_9" runat="server" style="display:none" /><uc:FirmOrders id="IncomingOrdersForFirm" runat="server" Incoming="true" Visible="false" /></ie:PageView>
	<ie:PageView id="MpMoneyS3OrdersOutc" runat="server"><asp:Button id="ButtonShowTabs_10" runat="server" style="display:none" /><uc:FirmOrders id="SendingOrdersForFirm" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpIssuedInvoices" runat="server"><asp:Button id="ButtonShowTabs_11" runat="server" style="display:none" /><uc:InvoicesControl id="IssuedInvoices" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpReceivedInvoices" runat="server"><asp:Button id="ButtonShowTabs_12" runat="server" style="display:none" /><uc:InvoicesControl id="ReceivedInvoices" runat="server" Incoming="true" Visible="false" /></ie:PageView>
	<ie:PageView id="MpInvoicingABRA" runat="server"><asp:Button id="ButtonShowTabs_13" runat="server" style="display:none" /><uc:InvoicingListControl id="AbraInvoicingList" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpInvoicesOmega" runat="server"><asp:Button id="ButtonShowTabs_14" runat="server" style="display:none" /><uc:OmegaSentInvoicesForFirmControl id="OmegaSentInvoices" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpInvoicingOmega" runat="server"><asp:Button id="ButtonShowTabs_15" runat="server" style="display:none" /><uc:OmegaInvoicingListControl id="OmegaInvoicingList" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpCampaings" runat="server"><uc:BaseCampaignListControl id="BaseCampaignList" runat="server" /></ie:PageView>
	<ie:PageView id="MpOffersList" runat="server"><uc:FirmOffersControl id="OffersList" runat="server" /></ie:PageView>
	<ie:PageView id="MpCourses" runat="server"><uc:CursesListControl id="CoursesList" runat="server" /></ie:PageView>
	<ie:PageView id="MpContracts" runat="server"><uc:BusinessOpportunityContractControl id="ContractsList" runat="server" /></ie:PageView>
	<ie:PageView id="MpService" runat="server"><uc:ResourceListControl id="ResourceListControl" runat="server" /></ie:PageView>
	<ie:PageView id="MpVehicles" runat="server"><uc:VehicleForCustomerListControl id="VehicleList" runat="server" /></ie:PageView>
	<ie:PageView id="MpS3StartInfo" runat="server"><span class="Normal"><%# _["CONTACTS_FirmDetail_S3StartInfo"] %></span></ie:PageView>
	<ie:PageView id="MpSalesStatistic" runat="server"><asp:Button id="ButtonShowTabs_23" runat="server" style="display:none" /><uc:SalesStatistics id="SalesStatisticsCtrl" runat="server" Visible="false" /></ie:PageView>
	<ie:PageView id="MpSWProducts" runat="server"><uc:SWProductsControl id="SWProductsCtrl" runat="server" /></ie:PageView>
	<ie:PageView id="MpBillList" runat="server"><uc:BillListControl id="BillList" runat="server" /></ie:PageView>
</ie:MultiPage>
</asp:Panel>
</div>
