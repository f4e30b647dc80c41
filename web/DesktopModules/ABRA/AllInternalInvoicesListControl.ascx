<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ABRA.AllInternalInvoicesListControl" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<portal:Title id="Title1" runat="server" />
<crm:SLC id="SLCInternalInvoicingList" runat="server" DataKeyField="Id" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="FirmName" HeaderText="INV_FirmTabs_Firm" />
		<cc:TrimmedBoundColumn DataField="Text" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="DateFrom" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="TotalPrice" HeaderText="INV_FirmTabs_Amount" />
		<cc:TrimmedBoundColumn DataField="Currency" HeaderText="INV_FirmTabs_Currency" />
		<cc:TrimmedBoundColumn DataField="StatusName" HeaderText="INV_FirmTabs_State" />
		<cc:TrimmedBoundColumn DataField="UserName" HeaderText="INV_FirmTabs_User" />
	</Columns>
</crm:SLC>
