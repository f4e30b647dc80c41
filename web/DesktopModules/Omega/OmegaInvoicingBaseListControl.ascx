<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Omega.OmegaInvoicingBaseListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="ImageButtonNewInvoicing" runat="server" Text="+" EnabledImageUrl="~/images/slc_new.gif" />
	<cc:ImageButtonExtended id="ImageButtonDetailInvoicing" runat="server" Text="..." EnabledImageUrl="~/images/slc_detail.gif" />
</cc:Panel>
<crm:SLC id="InvoicingList" runat="server" DataKeyField="Id" MaximumOfSelectedItems="1">
	<Columns>
		<cc:TrimmedHyperLinkColumn DataTextField="Description" DataNavigateUrlField="UrlToInvoicing" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="PeriodicalIsActiveString" HeaderText="INV_FirmTabs_Active" />
		<cc:TrimmedBoundColumn DataField="DateOfPeriodicalBeginString" HeaderText="INV_FirmTabs_PeriodicalBegin" />
		<cc:TrimmedBoundColumn DataField="DateOfExposition" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="OrderNumber" HeaderText="INV_FirmTabs_OrderNumber" />
		<cc:TrimmedBoundColumn DataField="Price" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
	</Columns>
</crm:SLC>
