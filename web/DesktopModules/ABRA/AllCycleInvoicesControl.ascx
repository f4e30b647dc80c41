<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ABRA.AllCycleInvoicesControl" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<portal:Title id="Title1" runat="server" />
<span style="display:none"><cc:Image id="ImageDeactivatedPeriodicalInvoice" runat="server" ImageUrl="~/images/notactive.gif" /></span>
<crm:SLC id="SuperListingControlPeriodicalInvoicing" runat="server" DataKeyField="Id" MaximumOfSelectedItems="0">
	<Columns>
		<cc:BoundColumn DataField="DeactivedIcon" />
		<cc:TrimmedHyperLinkColumn DataTextField="FirmName" DataNavigateUrlField="id_Contact" DataNavigateUrlFormatString="~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact={0}&amp;FirmBookmarkID=13" HeaderText="INV_FirmTabs_Firm" />
		<cc:TrimmedBoundColumn DataField="Text" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="TotalPrice1" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="Currency" HeaderText="INV_FirmTabs_Currency" />
		<cc:TrimmedBoundColumn DataField="Cycle" HeaderText="INV_FirmTabs_Cycle" />
		<cc:TrimmedBoundColumn DataField="DateOfSending" HeaderText="INV_FirmTabs_DateOfSending" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="UserName" HeaderText="INV_FirmTabs_User" />
	</Columns>
</crm:SLC>
