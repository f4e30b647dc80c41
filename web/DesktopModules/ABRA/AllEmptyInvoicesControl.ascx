<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ABRA.AllEmptyInvoicesControl" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<portal:Title id="Title1" runat="server" />
<crm:SLC id="SuperListingControlPeriodicalInvoicing" runat="server" DataKeyField="Id" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedHyperLinkColumn DataTextField="FirmName" DataNavigateUrlField="id_Contact" DataNavigateUrlFormatString="~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact={0}&amp;FirmBookmarkID=13" HeaderText="INV_FirmTabs_Firm" />
		<cc:TrimmedBoundColumn DataField="Text" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="DateFrom" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="TotalPrice" HeaderText="INV_FirmTabs_Amount" />
		<cc:TrimmedBoundColumn DataField="Currency" HeaderText="INV_FirmTabs_Currency" />
		<cc:TrimmedBoundColumn DataField="UserName" HeaderText="INV_FirmTabs_User" />
	</Columns>
</crm:SLC>
