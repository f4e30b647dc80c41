<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Omega.OmegaSentInvoicesForFirmControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="dx" TagName="InvoiceSearchCriteria" Src="~/DesktopModules/InvoiceSearchCriteria.ascx" %>
<dx:InvoiceSearchCriteria id="InvoiceSearchCriteriaControl" runat="server" />
<table class="Normal">
	<tr><td><%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_FirmTabs_AllInvoices") %></td><td><asp:Label id="InvoicingAllNumber" runat="server" /></td><td><asp:Label id="InvoicingAllAmount" runat="server" /></td></tr>
	<tr><td><%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_FirmTabs_Outstanding") %></td><td><asp:Label id="InvoicingOutstandingNumber" runat="server" /></td><td><asp:Label id="InvoicingOutstandingAmount" runat="server" /></td></tr>
	<tr><td><%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_FirmTabs_Overdue") %></td><td><asp:Label id="InvoicingCondemnationNumber" runat="server" /></td><td><asp:Label id="InvoicingCondemnationAmount" runat="server" /></td></tr>
</table>
<crm:SLC id="SentInvoicesReview" runat="server" DataKeyField="Id" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Number" HeaderText="INV_FirmTabs_Number" />
		<cc:TrimmedBoundColumn DataField="DateOfExposition" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="DueDate" HeaderText="INV_FirmTabs_DueDate" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Amount" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="ToBePaid" HeaderText="INV_FirmTabs_ToBePaid" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="StateName" HeaderText="INV_FirmTabs_State" />
	</Columns>
</crm:SLC>
