<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Service.ResourceListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Resources" runat="server" DataKeyField="id_Resource" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="INV_FirmTabs_Name" />
		<cc:TrimmedBoundColumn DataField="SerialNumber" HeaderText="INV_FirmTabs_SerialNumber" />
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="INV_FirmTabs_Text" />
	</Columns>
</crm:SLC>
