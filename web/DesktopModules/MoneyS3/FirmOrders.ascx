<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.MoneyS3.FirmOrders" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Orders" runat="server" DataKeyField="id_Order" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Number" HeaderText="INV_FirmTabs_Number" />
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="CreatedDateInMoney" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="AccomplishmentPromissed" HeaderText="INV_FirmTabs_DueDate" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Price" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
	</Columns>
</crm:SLC>
