<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Stock.BillListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Bills" runat="server" DataKeyField="id" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="id" HeaderText="INV_FirmTabs_Number" />
		<cc:TrimmedBoundColumn DataField="DeliveryDate" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="ConsigneeName" HeaderText="INV_FirmTabs_Consignee" />
		<cc:TrimmedBoundColumn DataField="StatusName" HeaderText="INV_FirmTabs_State" />
	</Columns>
</crm:SLC>
