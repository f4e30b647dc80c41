<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.MoneyS3.InvoicesForFirm" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Invoices" runat="server" DataKeyField="id_Invoice" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Number" HeaderText="INV_FirmTabs_Number" />
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="DatumVystaveni" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="DatumSplatnosti" HeaderText="INV_FirmTabs_DueDate" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Amount" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="ToBePaid" HeaderText="INV_FirmTabs_ToBePaid" DataFormatString="{0:n}" />
	</Columns>
</crm:SLC>
