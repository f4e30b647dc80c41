<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.SEP.SEPSummaryControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Projects" runat="server" DataKeyField="IdProject" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedHyperLinkColumn DataTextField="Name" DataNavigateUrlField="IdProject" DataNavigateUrlFormatString="~/DesktopModules/SEP/ProjectDetail.aspx?id_Project={0}&amp;tabid=5000&amp;highlightedId=5000&amp;mid=-1" HeaderText="PROJ_ProjectDetail_Name" TrimmedStringLength="60" />
		<cc:TrimmedBoundColumn DataField="CustomerName" HeaderText="PROJ_ProjectDetail_Firm" />
		<cc:TrimmedBoundColumn DataField="ProjectType" HeaderText="PROJ_ProjectDetail_ProjectType" />
		<cc:TrimmedBoundColumn DataField="BusinessmanUserFriendlyName" HeaderText="PROJ_ProjectDetail_Businessman" />
		<cc:TrimmedBoundColumn DataField="Budget" HeaderText="PROJ_ProjectDetail_Budget" DataFormatString="{0:n}" />
		<cc:TrimmedBoundColumn DataField="IsActive" HeaderText="INV_FirmTabs_Active" />
	</Columns>
</crm:SLC>
