<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.BusinessOpportunityEditControl" %>
<%@ Register TagPrefix="uc" TagName="WebServiceLookup" Src="~/Components/UserControls/WebServiceLookup.ascx" %>
<asp:Label id="LabelErrors" runat="server" CssClass="NormalRed" EnableViewState="false" />
<table class="Normal">
	<tr id="RowFirm" runat="server"><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_Customer") %></td><td><uc:WebServiceLookup id="WebServiceLookupFirm" runat="server" /></td></tr>
	<tr id="RowContactPerson" runat="server"><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_BusinessOpportunityDetail_ContactPersons") %></td><td><uc:WebServiceLookup id="WebServiceLookupContactPerson" runat="server" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_Name") %></td><td><asp:TextBox id="TextBoxName" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOEdit_Description") %></td><td><asp:TextBox id="TextBoxDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="60" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_Phase") %></td><td><asp:DropDownList id="DropDownListPhase" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_ExpectedReceipts") %></td><td><asp:TextBox id="TextBoxExpectedReceipts" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_ExpectedContractDate") %></td><td><asp:TextBox id="TextBoxExpectedContractDate" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_AccountManager") %></td><td><asp:DropDownList id="DropDownListAccountManagers" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Panel id="PanelButtons" runat="server"><asp:Button id="ButtonSave" runat="server" Text="OK" CssClass="CommandButton" /></asp:Panel>
