<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.SEP.AllProjectsControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Projects" runat="server" DataKeyField="IdProject" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedHyperLinkColumn DataTextField="Name" DataNavigateUrlField="IdProject" DataNavigateUrlFormatString="~/DesktopModules/SEP/ProjectDetail.aspx?id_Project={0}&amp;tabid=5000&amp;highlightedId=5000&amp;mid=-1" HeaderText="INV_FirmTabs_Name" />
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="CreatedDate" HeaderText="INV_FirmTabs_Date" DataFormatString="{0:d}" />
		<cc:TrimmedBoundColumn DataField="Budget" HeaderText="INV_FirmTabs_Amount" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="IsActive" HeaderText="INV_FirmTabs_Active" />
	</Columns>
</crm:SLC>
