<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ABRA.InvoicingListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="ImageButtonNewInvoicing" runat="server" Text="+" EnabledImageUrl="~/images/slc_new.gif" />
	<cc:ImageButtonExtended id="ImageButtonNewPeriodicalInvoicing" runat="server" Text="+P" EnabledImageUrl="~/images/slc_new.gif" />
	<cc:ImageButtonExtended id="ImageButtonDetailInvoicing" runat="server" Text="..." EnabledImageUrl="~/images/slc_detail.gif" />
</cc:Panel>
<crm:SLC id="InvoicingList" runat="server" DataKeyField="Id" MaximumOfSelectedItems="1">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Text" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="DateFrom" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="NumberOfOrder" HeaderText="INV_FirmTabs_OrderNumber" />
		<cc:TrimmedBoundColumn DataField="DateOfSending" HeaderText="INV_FirmTabs_DateOfSending" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="TotalPrice" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="Currency" HeaderText="INV_FirmTabs_Currency" />
		<cc:TrimmedBoundColumn DataField="StatusName" HeaderText="INV_FirmTabs_State" />
		<cc:TrimmedBoundColumn DataField="IDFromAbra" HeaderText="INV_FirmTabs_Number" />
	</Columns>
</crm:SLC>
