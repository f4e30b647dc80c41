<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.MoneyS3.CursesListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Courses" runat="server" DataKeyField="id_OrderItem" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="INV_FirmTabs_Course" />
		<cc:TrimmedBoundColumn DataField="Number" HeaderText="INV_FirmTabs_OrderNumber" />
		<cc:TrimmedBoundColumn DataField="CreatedDateInMoney" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Amount" HeaderText="INV_FirmTabs_Count" />
	</Columns>
</crm:SLC>
