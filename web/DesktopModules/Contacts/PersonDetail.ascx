<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PersonDetail" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<%@ Register TagPrefix="cti" Namespace="CallCentrum.CTICaller" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="ShowOnMap" Src="~/Components/UserControls/ShowOnMap.ascx" %>
<%@ Register TagPrefix="uc" TagName="Permissions" Src="~/Components/UserControls/Permissions.ascx" %>
<%@ Register TagPrefix="uc" TagName="FirmsForPerson" Src="~/DesktopModules/Contacts/FirmsForPerson.ascx" %>
<%@ Register TagPrefix="uc" TagName="SWProductsControl" Src="~/DesktopModules/Contacts/SWProductsControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="ActivitiesForPerson" Src="~/DesktopModules/Activities/ActivitiesForPerson.ascx" %>
<%@ Register TagPrefix="uc" TagName="BusinessOpportunityCustomerList" Src="~/DesktopModules/Activities/BusinessOpportunityCustomerList.ascx" %>
<%@ Register TagPrefix="uc" TagName="Document" Src="~/DesktopModules/Documents/PersonDocument.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserFieldsLoaderControl" Src="~/DesktopModules/Customization/UserFieldsLoaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="LabourCalendarControl" Src="~/DesktopModules/Pharma/LabourCalendarControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="TreatmentStatisticsListControl" Src="~/DesktopModules/Pharma/TreatmentStatisticsListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="TargetingMonth" Src="~/DesktopModules/Pharma/TargetingMonth.ascx" %>
<%@ Register TagPrefix="uc" TagName="ReferenceListControl" Src="~/DesktopModules/Pharma/ReferenceListControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SpecializationChooser" Src="~/DesktopModules/Pharma/SpecializationChooser.ascx" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<asp:Button id="ButtonEditPerson" runat="server" CssClass="CommandButton" CommandName="editPerson" Text='<%# _["CONTACTS_PersonDetail_ButtonEditPerson"] %>' />
	<asp:Button id="ButtonNewPerson" runat="server" CssClass="CommandButton" CommandName="newPerson" Text='<%# _["CONTACTS_PersonDetail_ButtonNewPerson"] %>' />
	<cc:Button id="IxleriaWebControlButtonDelete" runat="server" class="CommandButton"><%# _["CONTACTS_PersonDetail_ButtonDelete"] %></cc:Button>
	<cc:Button id="IxleriaWebControlButtonDeletePersonData" runat="server" class="CommandButton"><%# _["CONTACTS_PersonDetail_ButtonDeletePersonData"] %></cc:Button>
	<asp:Button id="ButtonRefresh" runat="server" CssClass="CommandButton" Text='<%# _["CONTACTS_PersonDetail_ButtonRefresh"] %>' />
	<cc:ImageButtonExtended id="ImageButtonCreateTask" runat="server" Text="CONTACTS_PersonDetail_CreateTask" />
	<cc:ImageButtonExtended id="ImageButtonCreateEvent" runat="server" Text="CONTACTS_PersonDetail_CreateEvent" />
	<cc:ImageButtonExtended id="ImageButtonCreatePhoneMessage" runat="server" Text="CONTACTS_PersonDetail_CreatePhoneMessage" />
	<cc:ImageButtonExtended id="ImageButtonDeleteEvent" runat="server" Visible="false" />
</div>
<div id="Content" runat="server">
<asp:Panel id="PanelPersonDetail" runat="server" Visible="false">
<cc:TabStrip id="TabStrip_Detail" runat="server" TargetID="MultiPage1">
	<ie:TabSeparator /><ie:Tab id="TabInformations" Text="CONTACTS_PersonDetail_TabInformations" />
	<ie:TabSeparator /><ie:Tab id="TabFirms" Text="CONTACTS_PersonDetail_TabFirms" />
	<ie:TabSeparator /><ie:Tab id="TabActivities" Text="CONTACTS_PersonDetail_TabActivities" />
	<ie:TabSeparator /><ie:Tab id="TabDocuments" Text="CONTACTS_PersonDetail_TabDocuments" />
	<ie:TabSeparator /><ie:Tab id="TabLabourHours" Text="CONTACTS_PersonDetail_TabLabourHours" />
	<ie:TabSeparator /><ie:Tab id="TabTreatmentStatistic" Text="CONTACTS_PersonDetail_TabTreatmentStatistic" />
	<ie:TabSeparator /><ie:Tab id="TabTargeting" Text="CONTACTS_PersonDetail_TabTargeting" />
	<ie:TabSeparator /><ie:Tab id="TabReference" Text="CONTACTS_PersonDetail_TabReference" />
	<ie:TabSeparator /><ie:Tab id="TabBOpp" Text="CONTACTS_PersonDetail_TabBOpp" />
	<ie:TabSeparator /><ie:Tab id="TabSWProducts" Text="CONTACTS_PersonDetail_TabSWProducts" />
	<ie:TabSeparator />
</cc:TabStrip>
<ie:MultiPage id="MultiPage1" runat="server">
	<ie:PageView id="MpInformations" runat="server">
		<table class="Normal" width="100%">
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Name"] %></td><td class="ItemTitle"><asp:Label id="lblSalutation" runat="server" /> <asp:Label id="lblFirstName" runat="server" /> <asp:Label id="lblLastName" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_PrimaryHQ"] %></td><td>
				<cc:LabelExtended id="LabelExtendedPersonsPrimaryHQ" runat="server" DefaultText="CONTACTS_PersonDetail_NoPrimaryHQ" />
				<asp:HyperLink id="HyperlinkChosePrimaryHQ" runat="server" NavigateUrl="~/DesktopModules/Contacts/ChoosePrimaryHQForContact.aspx?IdContact={0}&amp;highlightTabId={1}&amp;tabid={2}&amp;mid={3}"><cc:Image id="ImageChoosePrimaryHQ" runat="server" ImageUrl="~/Images/lupa2.gif" /></asp:HyperLink>
				<cc:ImageButtonExtended id="ImageButtonRemovePrimaryHQ" runat="server" Visible="false" Text="X" />
			</td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Position"] %></td><td><asp:Label id="lblPosition" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Category"] %></td><td><asp:Label id="lblCategory" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_OfficePhone"] %></td><td><%# ContactOfficePhone.Number %> <cti:CTICall id="CTICallContactOfficePhone" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Fax"] %></td><td><%# ContactOfficeFax.Number %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_HomePhone"] %></td><td><%# ContactHomePhone.Number %> <cti:CTICall id="CTICallContactHomePhone" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_MobilePhone"] %></td><td><%# ContactMobilePhone.Number %> <cti:CTICall id="CTICallContactMobile" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_OfficeEmail"] %></td><td><%# ContactOfficeEmail.Address %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_HomeEmail"] %></td><td><%# ContactHomeEmail.Address %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_OfficeWWW"] %></td><td><%# ContactOfficeWWW.Url %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_PersonalWWW"] %></td><td><%# ContactPersonalWWW.Url %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_BirthDate"] %></td><td><asp:Label id="LabelBirthDate" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_NameDay"] %></td><td><asp:Label id="LabelNameDay" runat="server" /></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_FirmAddress"] %></td><td>
				<asp:Label id="lblFirmAddressStreet" runat="server" />, <asp:Label id="lblFirmAddressZIPCode" runat="server" /> <asp:Label id="lblFirmAddressCity" runat="server" />, <asp:Label id="lblFirmAddressCountry" runat="server" />
				<cc:TextAreaControl id="lblFirmAddressNote" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="2" Columns="40" /> <uc:ShowOnMap id="FirmMap" runat="server" /> <a id="CopyToClipBoardSendingAddress" runat="server" href="#"><%# _["CONTACTS_PersonDetail_CopyAddress"] %></a>
			</td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_HomeAddress"] %></td><td>
				<asp:Label id="lblPersonAddressStreet" runat="server" />, <asp:Label id="lblPersonAddressZIPCode" runat="server" /> <asp:Label id="lblPersonAddressCity" runat="server" />, <asp:Label id="lblPersonAddressCountry" runat="server" />
				<cc:TextAreaControl id="lblPersonAddressNote" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="2" Columns="40" /> <uc:ShowOnMap id="PersonMap" runat="server" /> <a id="CopyToClipBoardHomeAddress" runat="server" href="#"><%# _["CONTACTS_PersonDetail_CopyAddress"] %></a>
			</td></tr>
		</table>
		<asp:Panel id="PanelNote" runat="server" CssClass="Normal">
			<img id="ImageSetVisibility" runat="server" HideImgSrc="/minusD.gif" ShowImgSrc="/plusD.gif" alt="" /> <%# _["CONTACTS_PersonDetail_Note"] %>
			<div style='<%# style %>'><cc:TextAreaControl id="lblNote" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="4" Columns="60" /></div>
		</asp:Panel>
		<table class="Normal">
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Territory"] %></td><td><%# ContactTerritory %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Created"] %></td><td><%# ContactCreatedDate %></td></tr>
			<tr><td class="SubHead"><%# _["CONTACTS_PersonDetail_Modified"] %></td><td><%# ContactModifiedDate %></td></tr>
		</table>
		<uc:SpecializationChooser id="SpecChooser" runat="server" />
		<uc:UserFieldsLoaderControl id="UserFieldsLoader" runat="server" />
		<uc:Permissions id="Permissions" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpFirms" runat="server">
		<uc:FirmsForPerson id="FirmsForPerson1" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpActivities" runat="server">
		<cc:ImageButtonExtended id="ExportPersonsActivitiesToCSVImageButtonExtended" runat="server" Text="CONTACTS_PersonDetail_ExportActivities" />
		<uc:ActivitiesForPerson id="personActivities" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpDocuments" runat="server">
		<uc:Document id="documents" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpLabourHours" runat="server">
		<uc:LabourCalendarControl id="LabourCalendar" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpTreatmentStatistic" runat="server">
		<uc:TreatmentStatisticsListControl id="TreatmentStatisticList" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpTargeting" runat="server">
		<uc:TargetingMonth id="TargetingControl" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpReference" runat="server">
		<uc:ReferenceListControl id="ReferenceListControl" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpBOpp" runat="server">
		<uc:BusinessOpportunityCustomerList id="BusinessOpportunity" runat="server" />
	</ie:PageView>
	<ie:PageView id="MpSWProducts" runat="server">
		<uc:SWProductsControl id="SWProductsCtrl" runat="server" />
	</ie:PageView>
</ie:MultiPage>
</asp:Panel>
</div>
