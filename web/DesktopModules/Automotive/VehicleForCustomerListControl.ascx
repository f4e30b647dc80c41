<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Automotive.VehicleForCustomerListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Vehicles" runat="server" DataKeyField="Id_Vehicle" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Brand" HeaderText="INV_FirmTabs_Brand" />
		<cc:TrimmedBoundColumn DataField="Model" HeaderText="INV_FirmTabs_Model" />
		<cc:TrimmedBoundColumn DataField="RegistrationNumber" HeaderText="INV_FirmTabs_RegistrationNumber" />
		<cc:TrimmedBoundColumn DataField="VIN" HeaderText="INV_FirmTabs_VIN" />
		<cc:TrimmedBoundColumn DataField="YearOfManufacture" HeaderText="INV_FirmTabs_Year" />
	</Columns>
</crm:SLC>
