<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PersonAdvancedInformations" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="cl" Namespace="Ixleria.Torlafen.Contacts.WebControls" Assembly="Dorledex" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<input type="hidden" id="HiddenCurrentContactId" runat="server" />
	<cl:ContactLabel id="IxleriaContactLabel1" runat="server" CssClass="Head" />
	<asp:ValidationSummary id="ValidationSummaryPerson" runat="server" CssClass="NormalRed" />
<table class="Normal">
	<tr><td class="SubHead"><cc:LabelExtended id="LabelOfficePhone" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_OfficePhone" /></td><td><asp:TextBox id="TextBoxOfficePhone" runat="server" /> <asp:RadioButton id="RadioButtonOfficePhonePrimary" runat="server" GroupName="PrimaryPhone" /> <cc:ValidationControl id="IxleriaValidationControlOfficePhone" runat="server" Display="Dynamic" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelHomePhone" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_HomePhone" /></td><td><asp:TextBox id="TextBoxHomePhone" runat="server" /> <asp:RadioButton id="RadioButtonHomePhonePrimary" runat="server" GroupName="PrimaryPhone" /> <cc:ValidationControl id="IxleriaValidationControlHomePhone" runat="server" Display="Dynamic" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelMobilePhone" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_MobilePhone" /></td><td><asp:TextBox id="TextBoxMobilePhone" runat="server" /> <asp:RadioButton id="RadioButtonMobilePhonePrimary" runat="server" GroupName="PrimaryPhone" /> <cc:ValidationControl id="IxleriaValidationControlMobilePhone" runat="server" Display="Dynamic" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelFaxPhone" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_Fax" /></td><td><asp:TextBox id="TextBoxFaxPhone" runat="server" /> <cc:ValidationControl id="IxleriaValidationControlFaxPhone" runat="server" Display="Dynamic" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelOfficeEmail" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_OfficeEmail" /></td><td><asp:TextBox id="TextBoxOfficeEmail" runat="server" /> <asp:RadioButton id="RadioButtonOfficeEmailPrimary" runat="server" GroupName="PrimaryEmail" /> <cc:ValidationControl id="IxleriaValidationControlOfficeEmail" runat="server" Display="Dynamic" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelHomeEmail" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_HomeEmail" /></td><td><asp:TextBox id="TextBoxHomeEmail" runat="server" /> <asp:RadioButton id="RadioButtonHomeEmailPrimary" runat="server" GroupName="PrimaryEmail" /> <cc:ValidationControl id="IxleriaValidationControlHomeEmail" runat="server" Display="Dynamic" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelOfficeWWWCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_OfficeWWW" /></td><td><asp:TextBox id="TextBoxOfficeWWW" runat="server" /> <asp:RadioButton id="RadioButtonOfficeWWWPrimary" runat="server" GroupName="PrimaryWWW" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelHomeWWWCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_HomeWWW" /></td><td><asp:TextBox id="TextBoxHomeWWW" runat="server" /> <asp:RadioButton id="RadioButtonHomeWWWPrimary" runat="server" GroupName="PrimaryWWW" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelManagerCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_Manager" /></td><td><asp:DropDownList id="DropDownManagers" runat="server" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelAddressOnLeft" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_FirmAddress" /></td><td></td></tr>
	<tr><td></td><td><cc:TextAreaControl id="IxleriaTextAreaControlFirmAddressStreet" runat="server" TextMode="MultiLine" Rows="2" Columns="40" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelFirmAddressZIP" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_ZIPCity" /></td><td><asp:TextBox id="TextBoxFirmAddressZIP" runat="server" Columns="8" /> <asp:TextBox id="TextBoxFirmAddressCity" runat="server" /> <cc:ValidationControl id="IxleriaValidationControlFirmAddressZIP" runat="server" Display="Dynamic" /></td></tr>
	<tr><td></td><td><asp:DropDownList id="DropDownFirmAddressCountry" runat="server" /></td></tr>
	<tr><td></td><td><cc:TextAreaControl id="TextBoxFirmAddressNote" runat="server" TextMode="MultiLine" Rows="2" Columns="40" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelAddressOnRight" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_HomeAddress" /></td><td></td></tr>
	<tr><td></td><td><cc:TextAreaControl id="IxleriaTextAreaControlHomeAddressStreet" runat="server" TextMode="MultiLine" Rows="2" Columns="40" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelHomeAddressZIP" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_ZIPCity" /></td><td><asp:TextBox id="TextBoxHomeAddressZIP" runat="server" Columns="8" /> <asp:TextBox id="TextBoxHomeAddressCity" runat="server" /> <cc:ValidationControl id="IxleriaValidationControlHomeAddressZIP" runat="server" Display="Dynamic" /></td></tr>
	<tr><td></td><td><asp:DropDownList id="DropDownHomeAddressCountry" runat="server" /></td></tr>
	<tr><td></td><td><cc:TextAreaControl id="TextBoxHomeAddressNote" runat="server" TextMode="MultiLine" Rows="2" Columns="40" /></td></tr>
	<tr><td class="SubHead"><cc:LabelExtended id="LabelNoteCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_Note" /></td><td><cc:TextAreaControl id="IxleriaTextAreaControlNote" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td></tr>
</table>
<table class="Normal">
	<tr><td><cc:LabelExtended id="LabelOwnerCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_Owner" /></td><td><asp:Label id="LabelOwner" runat="server" /></td>
		<td><cc:LabelExtended id="LabelCreatedCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_Created" /></td><td><asp:Label id="LabelCreatedDate" runat="server" /></td></tr>
</table>
<asp:Panel id="PanelModificationInfo" runat="server" Visible="false" CssClass="Normal">
	<cc:LabelExtended id="LabelModifiedCaption" runat="server" DefaultText="CONTACTS_PersonAdvancedInformations_Modified" /> <asp:Label id="LabelModifiedBy" runat="server" /> <asp:Label id="LabelModificationDate" runat="server" />
</asp:Panel>
<cc:WebServiceStoreButton id="WebserviceStoreButtonSaveNewPerson" runat="server" Visible="false" />
<cc:WebServiceStoreButton id="WebserviceStoreButtonSaveEditPerson" runat="server" Visible="false" />
<cc:ButtonExtended id="IxleriaWebControlButtonExtendedAddToFavorites" runat="server" Visible="false" />
<cc:Button id="IxleriaButtonWebControlNextStep" runat="server" Visible="false" />
<asp:Button id="ButtonCreatePersonPreviousStep" runat="server" CssClass="CommandButton" Text="&lt;&lt;" CausesValidation="false" />
<asp:Button id="ButtonCreatePersonNextStep" runat="server" CssClass="CommandButton" Text="&gt;&gt;" />
<asp:Button id="ButtonCreatePersonFinish" runat="server" CssClass="CommandButton" Text="OK" />
<asp:Button id="ButtonWizzardCancel" runat="server" CssClass="CommandButton" Text="X" CausesValidation="false" />
</form>
</body>
</html>
