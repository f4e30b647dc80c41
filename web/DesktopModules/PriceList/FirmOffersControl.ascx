<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.PriceList.FirmOffersControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Offers" runat="server" DataKeyField="Id" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Number" HeaderText="INV_FirmTabs_Number" />
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="INV_FirmTabs_Name" />
		<cc:TrimmedBoundColumn DataField="DateOfOffer" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Price" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
	</Columns>
</crm:SLC>
