<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Accounting.InvoicesControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="dx" TagName="InvoiceSearchCriteria" Src="~/DesktopModules/InvoiceSearchCriteria.ascx" %>
<dx:InvoiceSearchCriteria id="InvoiceSearchCriteriaControl" runat="server" />
<crm:SLC id="Invoices" runat="server" DataKeyField="Number" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Number" HeaderText="INV_FirmTabs_Number" />
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="INV_FirmTabs_Name" />
		<cc:TrimmedBoundColumn DataField="Text" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="InvoiceDate" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="DZO_Date" HeaderText="INV_FirmTabs_DZODate" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Amount" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="Center" HeaderText="INV_FirmTabs_Center" />
		<cc:TrimmedBoundColumn DataField="IsPaid" HeaderText="INV_FirmTabs_IsPaid" />
	</Columns>
</crm:SLC>
