<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.BusinessOpportunityEditControl" %>
<table class="Normal">
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_Name") %></td><td><asp:TextBox id="TextBoxName" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOEdit_Description") %></td><td><asp:TextBox id="TextBoxDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="60" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_Phase") %></td><td><asp:DropDownList id="DropDownListPhase" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_ExpectedReceipts") %></td><td><asp:TextBox id="TextBoxExpectedReceipts" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("BO_BOlist_ExpectedContractDate") %></td><td><asp:TextBox id="TextBoxExpectedContractDate" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" Text="OK" CssClass="CommandButton" />
